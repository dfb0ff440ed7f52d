// Small working replacement for NativeUI's MenuPool: the menus of a script and their submenus.
using System.Collections.Generic;
using System.Linq;

namespace NativeUI
{
    public class MenuPool
    {
        private readonly List<UIMenu> menus = new List<UIMenu>();

        public void Add(UIMenu menu)
        {
            menus.Add(menu);
        }

        public UIMenu AddSubMenu(UIMenu menu, string text)
        {
            var item = new UIMenuItem(text, "");
            menu.AddItem(item);
            var submenu = new UIMenu(menu.Title, text) { Parent = menu };
            item.SubMenu = submenu;
            Add(submenu);
            return submenu;
        }

        public void RefreshIndex()
        {
            foreach (UIMenu menu in menus)
            {
                menu.Index = 0;
            }
        }

        public bool IsAnyMenuOpen()
        {
            return menus.Any(menu => menu.Visible);
        }

        /// <summary>
        /// Only the first open menu takes controls and nothing is drawn; NativeUI also draws open
        /// menus.
        /// </summary>
        public void ProcessMenus()
        {
            menus.FirstOrDefault(menu => menu.Visible)?.ProcessControls();
        }
    }
}
