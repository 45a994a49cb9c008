/*
 * Code-behind for a resource dictionary whose handlers serve the tab template's close button and
 * context menu. Each handler finds its tab through the sender's TemplatedParent and the owning
 * TabControl through that tab's Parent. So these handlers work only on controls that sit inside a
 * DraberixTabItem template, where the tab is placed directly in a TabControl. Tabs are removed
 * from Items before their OnButtonClose_Click is called.
 */
using Draberix.Framework.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Draberix.Framework.Windows.Controls
{
    public partial class DraberixTabItemEvent : ResourceDictionary
    {
        /// <summary>
        /// The tab is removed before OnButtonCloseClick fires. The sender's templated parent must
        /// be a DraberixTabItem whose Parent is a TabControl.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            var target = sender as Control;
            var tabItemDRABERIX = target.TemplatedParent as DraberixTabItem;
            var tabControl = tabItemDRABERIX.Parent as TabControl;           

            tabControl.Items.Remove(tabItemDRABERIX);

            tabItemDRABERIX.OnButtonClose_Click(sender, e);
        }

        /// <summary>
        /// Does the same as btnClose_Click for the context-menu entry: it removes the tab, then
        /// raises its close event with the menu item as sender.
        /// </summary>
        private void ctxmnuiCloseTab_Click(object sender, RoutedEventArgs e)
        {
            var target = sender as Control;
            var tabItemDRABERIX = target.TemplatedParent as DraberixTabItem;
            var tabControl = tabItemDRABERIX.Parent as TabControl;

            tabControl.Items.Remove(tabItemDRABERIX);

            tabItemDRABERIX.OnButtonClose_Click(sender, e);
        }

        /// <summary>
        /// Every tab except the one whose menu was opened is removed. For tabs A, B and C with the
        /// menu opened on B, A and then C are removed, and each one's close event fires with that
        /// tab as sender.
        /// </summary>
        private void ctxmnuiCloseOtherTabs_Click(object sender, RoutedEventArgs e)
        {
            var target = sender as Control;
            var tabItemDRABERIX = target.TemplatedParent as DraberixTabItem;
            var tabControl = tabItemDRABERIX.Parent as TabControl;

            // The targets are first gathered into a separate list, because removing from
            // tabControl.Items while the foreach below walks it would break that enumeration.
            List<Control> items = new List<Control>();

            // The tab kept is the one whose menu was opened.
            var tabItemSelected = tabItemDRABERIX as Control;

            foreach (var item in tabControl.Items)
            {
                if (item == tabItemSelected)
                    continue;

                items.Add(item as Control);
            }

            foreach (var item in items)
            {
                tabControl.Items.Remove(item);

                // The cast assumes every other item is a DraberixTabItem; an item of another type
                // yields null here.
                var tabItem = item as DraberixTabItem;

                tabItem.OnButtonClose_Click(item, e);
            }
        }

        /// <summary>
        /// Gives the context-menu control the tab's close-button visibility once, when the control
        /// loads.
        /// </summary>
        private void ctxmnui_Loaded(object sender, RoutedEventArgs e)
        {
            var target = sender as Control;
            var tabItemDRABERIX = target.TemplatedParent as DraberixTabItem;

            target.Visibility = tabItemDRABERIX.CloseButtonDRABERIXVisibility;
        }
    }
}
