/*
 * Event data carrying one WinForms TreeNode, set in the constructor and replaceable through its
 * public setter.
 */
using System;
using System.Windows.Forms;

namespace GitElteraLibrary
{
    public class TreeNodeLoadedEventArgs : EventArgs
    {
        public TreeNodeLoadedEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; set; }
    }
}
