/*
 * Routed event payload held in plain mutable fields with no checks; ControlType and CallingControl
 * are internal, so only code in this assembly can set them.
 */
namespace EasyFirma.UserControls
{
    using System;
    using System.Windows;

    public class ShowEventsArgs : RoutedEventArgs
    {
        internal ControlType ControlType;
         
        public ControlAction Action;
        public Guid? OpenId;
        public Guid? CallingId;
        internal ControlType CallingControl;
        public DateTime? SelectedStartDate = null;
        public DateTime? SelectedEndDate = null;
        public int? DokumentStatus = null;
    }

    /// <summary>
    /// Handler of the screens' LoadControl event (their ShowControl), through which a screen asks
    /// the main window to show another one.
    /// </summary>
    public delegate void ShowEventHandler(object sender, ShowEventsArgs e);
}
