/*
 * A product ListBox whose context menu offers "Produkt öffnen", which raises a bubbling
 * OpenProdukt routed event from the list box. On Loaded the menu is collapsed unless a handler was
 * added to OpenProdukt before then, so hosts must subscribe first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EasyFirma.Konfig;

namespace EasyFirma.SubControls
{
    public partial class ProduktListBox
    {
        /// <summary>
        /// Set by the add accessor and never cleared on remove; read only in ListBoxLoaded.
        /// </summary>
        private bool _openProduktEventHandlerIsAdded;

        //CustomRoutedEvents 
        // =========================================
        public delegate void OpenProduktEventHandler(object sender, RoutedEventArgs e);
        public new event OpenProduktEventHandler OpenProdukt
        {
            add
            {
                AddHandler(OpenProduktEvent, value);
                _openProduktEventHandlerIsAdded = true;
            }
            remove { RemoveHandler(OpenProduktEvent, value); }
        }
        /// <summary>
        /// Registered as "OpenProduktEventSolmeRel". Its plain RoutedEventArgs carry no product, only
        /// this list box as source.
        /// </summary>
        public new static readonly RoutedEvent OpenProduktEvent = EventManager.RegisterRoutedEvent("OpenProduktEventSolmeRel", RoutingStrategy.Bubble, typeof(OpenProduktEventHandler), typeof(ProduktListBox));

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ProduktListBox()
        {
            InitializeComponent();
        }

        private void ListBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (!_openProduktEventHandlerIsAdded)
            {
                contextMenu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Handlers run inside RaiseEvent, so anything they throw is caught here and logged without
        /// a message box.
        /// </summary>
        private void OpenProduktClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var newEventArgs = new RoutedEventArgs();
                newEventArgs.RoutedEvent = OpenProduktEvent;
                RaiseEvent(newEventArgs);
            }
            catch (Exception exc)
            {
                Common.HandleException(exc, true, true);
            }
        }
    }

}
