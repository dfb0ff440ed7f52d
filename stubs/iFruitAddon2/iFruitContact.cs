// Small working replacement for iFruitAddon2's contact: a name on the phone that answers when dialled.
namespace iFruitAddon2
{
    public delegate void ContactAnsweredEvent(iFruitContact contact);

    public enum ContactIcon
    {
        Blank
    }

    public class iFruitContact
    {
        public iFruitContact(string name)
        {
            Name = name;
        }

        public event ContactAnsweredEvent Answered;

        public string Name { get; }

        public int DialTimeout { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Stored but never drawn here, unlike iFruitAddon2.
        /// </summary>
        public ContactIcon Icon { get; set; }

        internal void Answer()
        {
            Answered?.Invoke(this);
        }
    }
}
