// Stand-in for Autodesk.Revit.UI.UIControlledApplication: what an add-in gets at startup. It records the
// ribbon tabs and panels the add-in creates (GetRibbonPanels) and puts them on the host ribbon
// (Autodesk.Windows.ComponentManager.Ribbon, where a tab's Id is its name).
// The stand-in host creates it with "new UIControlledApplication(application)".
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using Autodesk.Windows;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        /// <summary>The tab CreateRibbonPanel(panelName) puts its panels on.</summary>
        private const string AddInsTab = "Add-Ins";
        private static readonly List<RibbonPanel> panels = new List<RibbonPanel>();
        private readonly UISession session;

        /// <summary>Stand-in only: the host creates it over its session; ActiveAddInId is then empty.</summary>
        public UIControlledApplication(Application application) : this(application, new AddInId(Guid.Empty)) { }

        /// <summary>Stand-in only: the host creates it over its session for the add-in of the given id (the ClientId of its manifest).</summary>
        public UIControlledApplication(Application application, AddInId activeAddInId)
        {
            session = UISession.Of(application);
            ControlledApplication = new ControlledApplication(application);
            ActiveAddInId = activeAddInId;
        }

        /// <summary>Stand-in only: the UIApplication of the same session (RevitToolkit's ExternalApplication.UiApplication).</summary>
        internal UIApplication UIApplication
        {
            get { return session.UIApplication ?? new UIApplication(session.Application); }
        }

        public ControlledApplication ControlledApplication { get; }
        public AddInId ActiveAddInId { get; }

        public event EventHandler<ViewActivatedEventArgs> ViewActivated
        {
            add { session.ViewActivated += value; }
            remove { session.ViewActivated -= value; }
        }

        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The tab name is empty.");
            if (ComponentManager.Ribbon.FindTab(tabName) != null) throw new Autodesk.Revit.Exceptions.ArgumentException("A tab named \"" + tabName + "\" already exists.");
            ComponentManager.Ribbon.Tabs.Add(new RibbonTab { Id = tabName, Name = tabName, Title = tabName });
        }

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            if (ComponentManager.Ribbon.FindTab(AddInsTab) == null)
                ComponentManager.Ribbon.Tabs.Add(new RibbonTab { Id = AddInsTab, Name = AddInsTab, Title = AddInsTab });
            return CreateRibbonPanel(AddInsTab, panelName);
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (string.IsNullOrEmpty(panelName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The panel name is empty.");
            var tab = ComponentManager.Ribbon.FindTab(tabName);
            if (tab == null) throw new Autodesk.Revit.Exceptions.ArgumentException("There is no tab named \"" + tabName + "\".");
            if (panels.Any(p => p.TabName == tabName && p.Name == panelName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The tab \"" + tabName + "\" already has a panel named \"" + panelName + "\".");
            var shown = new Autodesk.Windows.RibbonPanel();
            shown.Source.Id = panelName;
            shown.Source.Name = panelName;
            shown.Source.Title = panelName;
            tab.Panels.Add(shown);
            var panel = new RibbonPanel(tabName, panelName, shown);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels()
        {
            return GetRibbonPanels(AddInsTab);
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            return PanelsOn(tabName);
        }

        internal static List<RibbonPanel> PanelsOn(string tabName)
        {
            if (ComponentManager.Ribbon.FindTab(tabName) == null) throw new Autodesk.Revit.Exceptions.ArgumentException("There is no tab named \"" + tabName + "\".");
            return panels.Where(p => p.TabName == tabName).ToList();
        }
    }
}
