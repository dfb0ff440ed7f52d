// Small working replacement for iFruitAddon2's phone: driven by the game's phone controls, drawn by printing it.
using System;
using System.Collections.Generic;
using System.Linq;
using GTA;

namespace iFruitAddon2
{
    /// <summary>
    /// Prints the contact list to the console, where iFruitAddon2 draws the game's phone.
    /// </summary>
    public class CustomiFruit
    {
        private bool open;
        private int selected;
        private iFruitContact dialling;
        private int dialledAt;
        private int closeAt = -1;

        public List<iFruitContact> Contacts { get; } = new List<iFruitContact>();

        public void Update()
        {
            PutAwayWhenDue();
            List<iFruitContact> active = Contacts.Where(contact => contact.Active).ToList();
            if (dialling != null)
            {
                if (Game.GameTime - dialledAt >= dialling.DialTimeout)
                {
                    iFruitContact answering = dialling;
                    dialling = null;
                    answering.Answer();
                }
                else if (Game.IsControlJustPressed(GTA.Control.PhoneCancel))
                {
                    dialling = null;
                    Console.WriteLine("Phone: hung up");
                    Show(active);
                }
            }
            else if (!open)
            {
                if (Game.IsControlJustPressed(GTA.Control.Phone))
                {
                    open = true;
                    selected = 0;
                    Show(active);
                }
            }
            else if (Game.IsControlJustPressed(GTA.Control.PhoneUp))
            {
                selected = (selected + active.Count - 1) % active.Count;
                Show(active);
            }
            else if (Game.IsControlJustPressed(GTA.Control.PhoneDown))
            {
                selected = (selected + 1) % active.Count;
                Show(active);
            }
            else if (Game.IsControlJustPressed(GTA.Control.PhoneSelect))
            {
                dialling = active[selected];
                dialledAt = Game.GameTime;
                Console.WriteLine("Phone: calling " + dialling.Name + "...");
            }
            else if (Game.IsControlJustPressed(GTA.Control.PhoneCancel))
            {
                Close(0);
            }
        }

        public void Close(int delay)
        {
            closeAt = Game.GameTime + delay;
            PutAwayWhenDue();
        }

        private void PutAwayWhenDue()
        {
            if (closeAt >= 0 && Game.GameTime >= closeAt)
            {
                closeAt = -1;
                dialling = null;
                if (open)
                {
                    open = false;
                    Console.WriteLine("Phone: put away");
                }
            }
        }

        private void Show(List<iFruitContact> active)
        {
            Console.WriteLine("Phone: contacts");
            for (int i = 0; i < active.Count; i++)
            {
                Console.WriteLine((i == selected ? " > " : "   ") + active[i].Name);
            }
        }
    }
}
