/*
 * Declares delegate types for the wizard's events. Each takes the sender plus event data, which is
 * either plain EventArgs or a tree view, status or play state argument type.
 */
using System;
using System.Windows.Forms;
using com.taldaza.Common;

namespace com.taldaza.Wizard
{
    public delegate void TreeViewChangedEventHandler(object sender, TreeViewEventArgs e);
    public delegate void StatusChangedEventHandler(object sender, StatusArgs e);
    public delegate void RefreshEventHandler(object sender, EventArgs e);
    public delegate void SettingsChangedEventHandler(object sender, EventArgs e);
    public delegate void VideoChangedEventHandler(object sender, EventArgs e);

    public delegate void ValueChangedDelegate(object sender, EventArgs e);
    public delegate void PlayStateChangedEventHandler(object sender, PlayStateEventArgs e);
}
