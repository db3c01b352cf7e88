// Stand-in for Add-in Express (AddinExpress.MSO), the host framework that loads an add-in module into
// an Office application. Not the real framework: only the members that AddinModule calls, and the few
// that a host needs to load a module, click a ribbon button by its Id and raise the Excel events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaExcel = 1 }

    public enum ADXRibbons { msrExcelWorkbook = 1 }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public delegate void ADXExcelSheetChange_EventHandler(object sender, object sheet, object range);

    public delegate void ADXExcelWorkbookNewSheet_EventHandler(object sender, object workbook, object sheet);

    public class ADXAddinModule : Component, ISupportInitialize
    {
        private static readonly List<Type> registeredTypes = new List<Type>();
        private IContainer container;

        public static ADXAddinModule CurrentInstance { get; private set; }

        /// <summary>The types registered with the host, in the order ADXRegister recorded them.</summary>
        public static IList<Type> RegisteredTypes
        {
            get { return registeredTypes.AsReadOnly(); }
        }

        public object HostApplication { get; private set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public virtual IContainer GetContainer()
        {
            return container ?? (container = new Container());
        }

        /// <summary>
        /// This stub only records the type in a list, unlike Add-in Express, whose ADXRegister
        /// registers the add-in with Office.
        /// </summary>
        public static void ADXRegister(Type t)
        {
            if (!registeredTypes.Contains(t)) registeredTypes.Add(t);
        }

        public static void ADXUnregister(Type t)
        {
            registeredTypes.Remove(t);
        }

        public virtual void UninstallControls()
        {
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>What the host does when it loads the module into its application.</summary>
        public void Load(object hostApplication)
        {
            HostApplication = hostApplication;
            CurrentInstance = this;
        }

        public void ClickRibbonButton(string id)
        {
            Components<ADXRibbonButton>().Single(b => b.Id == id).Click();
        }

        public void RaiseSheetChange(object sheet, object range)
        {
            foreach (var events in Components<ADXExcelAppEvents>()) events.RaiseSheetChange(HostApplication, sheet, range);
        }

        public void RaiseWorkbookNewSheet(object workbook, object sheet)
        {
            foreach (var events in Components<ADXExcelAppEvents>()) events.RaiseWorkbookNewSheet(HostApplication, workbook, sheet);
        }

        private IEnumerable<T> Components<T>()
        {
            return GetContainer().Components.OfType<T>();
        }
    }

    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXExcelSheetChange_EventHandler SheetChange;

        public event ADXExcelWorkbookNewSheet_EventHandler WorkbookNewSheet;

        internal void RaiseSheetChange(object sender, object sheet, object range)
        {
            SheetChange?.Invoke(sender, sheet, range);
        }

        internal void RaiseWorkbookNewSheet(object sender, object workbook, object sheet)
        {
            WorkbookNewSheet?.Invoke(sender, workbook, sheet);
        }
    }

    public class ADXRibbonComponent : Component
    {
        public ADXRibbonComponent(IContainer container)
        {
            container.Add(this);
        }

        public string Id { get; set; }

        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonTab : ADXRibbonComponent
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }

        public List<ADXRibbonComponent> Controls { get; } = new List<ADXRibbonComponent>();
    }

    public class ADXRibbonGroup : ADXRibbonTab
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonButton : ADXRibbonComponent, IRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public string Caption { get; set; }

        public string ScreenTip { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// This stub always passes pressed as false, unlike Add-in Express, where a toggle button
        /// reports its state.
        /// </summary>
        internal void Click()
        {
            OnClick?.Invoke(this, this, false);
        }
    }
}
