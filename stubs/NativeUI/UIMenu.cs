// Small working replacement for NativeUI's menu: driven by the game's frontend controls, drawn by printing it.
using System;
using System.Collections.Generic;
using GTA;

namespace NativeUI
{
    public delegate void ItemSelectEvent(UIMenu sender, UIMenuItem selectedItem, int index);

    public delegate void ItemCheckboxEvent(UIMenu sender, UIMenuCheckboxItem checkboxItem, bool Checked);

    public class UIMenu
    {
        private readonly List<UIMenuItem> items = new List<UIMenuItem>();
        private bool visible;

        public UIMenu(string title, string subtitle)
        {
            Title = title;
            Subtitle = subtitle;
        }

        public event ItemSelectEvent OnItemSelect;

        public event ItemCheckboxEvent OnCheckboxChange;

        public string Title { get; }

        public string Subtitle { get; }

        internal UIMenu Parent { get; set; }

        internal int Index { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value)
                {
                    Draw();
                }
            }
        }

        public void AddItem(UIMenuItem item)
        {
            items.Add(item);
        }

        internal void ProcessControls()
        {
            if (Game.IsControlJustPressed(GTA.Control.FrontendUp))
            {
                Index = (Index + items.Count - 1) % items.Count;
                Draw();
            }
            else if (Game.IsControlJustPressed(GTA.Control.FrontendDown))
            {
                Index = (Index + 1) % items.Count;
                Draw();
            }
            else if (Game.IsControlJustPressed(GTA.Control.FrontendAccept))
            {
                Accept(items[Index]);
            }
            else if (Game.IsControlJustPressed(GTA.Control.FrontendCancel))
            {
                Visible = false;
                if (Parent != null)
                {
                    Parent.Visible = true;
                }
                else
                {
                    Console.WriteLine(Title + " closed");
                }
            }
        }

        private void Accept(UIMenuItem item)
        {
            var checkbox = item as UIMenuCheckboxItem;
            if (item.SubMenu != null)
            {
                Visible = false;
                item.SubMenu.Visible = true;
            }
            else if (checkbox != null)
            {
                checkbox.Checked = !checkbox.Checked;
                Draw();
                OnCheckboxChange?.Invoke(this, checkbox, checkbox.Checked);
            }
            else
            {
                OnItemSelect?.Invoke(this, item, Index);
            }
        }

        /// <summary>
        /// The menu prints only when it opens or its selection or a checkbox changes; NativeUI
        /// draws it on screen every frame from the pool.
        /// </summary>
        private void Draw()
        {
            Console.WriteLine("== " + Title + " | " + Subtitle + " ==");
            for (int i = 0; i < items.Count; i++)
            {
                var checkbox = items[i] as UIMenuCheckboxItem;
                string box = checkbox == null ? "" : checkbox.Checked ? "[x] " : "[ ] ";
                Console.WriteLine((i == Index ? " > " : "   ") + box + items[i].Text);
            }
            if (items[Index].Description != "")
            {
                Console.WriteLine("   " + items[Index].Description);
            }
        }
    }

    public class UIMenuItem
    {
        public UIMenuItem(string text, string description)
        {
            Text = text;
            Description = description;
        }

        public string Text { get; }

        public string Description { get; }

        internal UIMenu SubMenu { get; set; }
    }

    public class UIMenuCheckboxItem : UIMenuItem
    {
        public UIMenuCheckboxItem(string text, bool check, string description) : base(text, description)
        {
            Checked = check;
        }

        public bool Checked { get; set; }
    }
}
