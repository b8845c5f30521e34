// Stand-in for the VSTO runtime, which comes only with Office: what the add-in and stubs/Word use.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;

        protected T GetHostItem<T>(Type type, string cookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        public void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonControlEventArgs : EventArgs
    {
    }

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonButton
    {
        public string Label { get; set; }

        public RibbonControlSize ControlSize { get; set; }

        public event RibbonControlEventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonFactory
    {
        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public class RibbonBase
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; }

        // The ribbon's buttons, which the host shows.
        public List<RibbonButton> Controls { get; } = new List<RibbonButton>();
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        public RibbonFactory GetRibbonFactory()
        {
            return new RibbonFactory();
        }
    }
}
