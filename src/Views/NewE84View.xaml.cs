/*
 * Shows one tab per load port, each holding a NewE84Info control, and wires that control's config
 * fields, carrier ID buttons and carrier ID text box to the tab's own NewE84InfoViewModel. The
 * view itself gets a NewE84ViewModel whose timer follows visibility. Wiring happens in
 * SetControlDefaultValue, run from the Loaded handler; for ports LP1 to LP4 it also subscribes one
 * handler per port to that port's ConfigChanged event. Each handler finds its port's tab again by
 * name and re-reads the feedback and setpoint objects into the controls.
 */
namespace EfemUI.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using EfemUI.Controls;

    /// <summary>NewE84View.xaml에 대한 상호 작용 논리</summary>
    public partial class NewE84View : UserControl
    {
        public NewE84View()
        {
            // Must run first, because it creates root and its tabs, which every later method
            // walks.
            this.InitializeComponent();

            // The same instance goes into the public field and DataContext; reassigning
            // DataContext later leaves the field on this original.
            this._e84ViewModel = new NewE84ViewModel();
            this.DataContext = this._e84ViewModel;

            // Subscribed after DataContext is set, so the first visibility change already finds
            // the view model.
            this.IsVisibleChanged += this.E84View_IsVisibleChanged;
        }

        /// <summary>
        /// Passes true when the view is shown and false when hidden; if DataContext no longer holds
        /// a NewE84ViewModel, the null-conditional call does nothing.
        /// </summary>
        private void E84View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (this.DataContext as NewE84ViewModel)?.EnableTimer(this.IsVisible);
        }

        #region Variables

        /// <summary>
        /// Holds the view model made in the constructor; the visibility handler reads DataContext
        /// instead, so the two can differ if DataContext is replaced.
        /// </summary>
        public NewE84ViewModel _e84ViewModel;

        #endregion

        #region Method

        /// <summary>
        /// Wires every tab's NewE84Info control in place and returns nothing; the only state it
        /// leaves on the view is the ConfigChanged subscriptions. A repeat run reassigns the same
        /// identifiers, commands and references and rebuilds the carrier ID binding.
        /// </summary>
        private void SetControlDefaultValue()
        {
            // Every tab's Content must be a NewE84Info, or the explicit cast throws
            // InvalidCastException and the tabs after it stay unwired. An empty root does nothing.
            foreach (TabItem item in this.root.Items)
            {
                NewE84Info userControl = (NewE84Info)item.Content;
                // Identifiers follow LoadPort.<name>.<key>: for LoadPortName LP2 this gives
                // LoadPort.LP2.PLInService, LoadPort.LP2.DataReadSize and so on. Only the
                // in-service key keeps the PL prefix of its control's name.
                userControl.PLInService.ScId = $"LoadPort.{userControl.LoadPortName}.PLInService";
                userControl.PLDataReadSize.ScId = $"LoadPort.{userControl.LoadPortName}.DataReadSize";
                userControl.PLStartPage.ScId = $"LoadPort.{userControl.LoadPortName}.StartPage";
                userControl.PLEnableAutoCarrierIdRead.ScId = $"LoadPort.{userControl.LoadPortName}.EnableAutoCarrierIdRead";
                userControl.PLDefaultPage.ScId = $"LoadPort.{userControl.LoadPortName}.DefaultPage";

                // Only PLInService gets SetConfigCommand here; the other four config controls get
                // identifiers and, for known ports, values but no command from this method. If
                // ConfigBorder's DataContext is not a NewE84InfoViewModel, the as cast yields null
                // and the member access throws NullReferenceException.
                userControl.PLInService.Command = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).SetConfigCommand;
                // Read and write share the tab's DeviceOperationCommand and are told apart only by
                // their string parameters, ReadCarrierIDByIndex and WriteCarrierIDByIndex.
                userControl.BtnReadCarrierID.Command = userControl.DeviceOperationCommand;
                userControl.BtnReadCarrierID.CommandParameter = "ReadCarrierIDByIndex";

                userControl.BtnWriteCarrierID.Command = userControl.DeviceOperationCommand;
                userControl.BtnWriteCarrierID.CommandParameter = "WriteCarrierIDByIndex";

                // Binds txtReadCarrierID.Text to CarrierID on the E84Data object present now.
                // TextBox.Text binds two-way by default and updates on lost focus, so typed text
                // is written back if the property can be set. If E84Data is later replaced, the
                // box stays on the old object until this method runs again; SetBinding replaces
                // any earlier binding on Text.
                Binding carrierIdBinding = new Binding();
                carrierIdBinding.Source = userControl.E84Data;
                carrierIdBinding.Path = new PropertyPath("CarrierID");
                userControl.txtReadCarrierID.SetBinding(TextBox.TextProperty, carrierIdBinding);

                // Only LP1 to LP4 get feedback and setpoint objects and a ConfigChanged
                // subscription; any other name keeps just the identifiers, commands and binding
                // set above. Each case reads the LoadPort_<port>_ members of both ConfigFeedback
                // and ConfigSetPoint.
                switch (userControl.LoadPortName)
                {
                    // LP1 subscribes E84View_ConfigChanged1 after its values are set. Removing
                    // first does nothing on the first run, and on later runs removes the earlier
                    // delegate, because a new delegate with the same target and method compares
                    // equal.
                    case "LP1":
                        // Values are read from the tab's own view model at this moment; later
                        // replacements there reach the controls only through the ConfigChanged
                        // handler subscribed below.
                        userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_PLInService;
                        userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_PLInService;
                        userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_DataReadSize;
                        userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_DataReadSize;
                        userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_StartPage;
                        userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_StartPage;
                        userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_EnableAutoCarrierIdRead;
                        userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_EnableAutoCarrierIdRead;
                        userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_DefaultPage;
                        userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_DefaultPage;
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged -= new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged1);
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged += new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged1);
                        break;
                    // LP2 pairs with E84View_ConfigChanged, the handler without a number suffix.
                    case "LP2":
                        userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_PLInService;
                        userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_PLInService;
                        userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_DataReadSize;
                        userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_DataReadSize;
                        userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_StartPage;
                        userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_StartPage;
                        userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_EnableAutoCarrierIdRead;
                        userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_EnableAutoCarrierIdRead;
                        userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_DefaultPage;
                        userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_DefaultPage;
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged -= new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged);
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged += new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged);
                        break;
                    // From LP2 on, each handler's suffix is one less than the port number: LP3
                    // uses E84View_ConfigChanged2.
                    case "LP3":
                        userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_PLInService;
                        userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_PLInService;
                        userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_DataReadSize;
                        userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_DataReadSize;
                        userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_StartPage;
                        userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_StartPage;
                        userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_EnableAutoCarrierIdRead;
                        userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_EnableAutoCarrierIdRead;
                        userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_DefaultPage;
                        userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_DefaultPage;
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged -= new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged2);
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged += new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged2);
                        break;
                    // LP4 uses E84View_ConfigChanged3; the ten assignments match LP1 with LP4
                    // members.
                    case "LP4":
                        userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_PLInService;
                        userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_PLInService;
                        userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_DataReadSize;
                        userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_DataReadSize;
                        userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_StartPage;
                        userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_StartPage;
                        userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_EnableAutoCarrierIdRead;
                        userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_EnableAutoCarrierIdRead;
                        userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_DefaultPage;
                        userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_DefaultPage;
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged -= new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged3);
                        (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigChanged += new NewE84InfoViewModel.ConfigChangedHandle(this.E84View_ConfigChanged3);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the LP4 view model's ConfigChanged. sender is not used; the port is fixed by
        /// which handler was subscribed.
        /// </summary>
        private void E84View_ConfigChanged3(object sender)
        {
            NewE84Info userControl = null;
            // Scans tabs in order and stops at the first control named LP4; with duplicate names
            // only that first one is refreshed.
            foreach (TabItem item in this.root.Items)
            {
                // Same cast rule as the wiring: a tab whose Content is not a NewE84Info throws
                // here.
                userControl = (NewE84Info)item.Content;
                if (userControl.LoadPortName == "LP4")
                {
                    break;
                }
            }
            // userControl stays null only when root has no tabs; then there is nothing to refresh.
            if (userControl == null)
                return;

            // Re-reading replaces the references the controls got at wiring time, so they follow
            // whatever ConfigFeedback and ConfigSetPoint expose after the change.
            userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_PLInService;
            userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_PLInService;
            userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_DataReadSize;
            userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_DataReadSize;
            userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_StartPage;
            userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_StartPage;
            userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_EnableAutoCarrierIdRead;
            userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_EnableAutoCarrierIdRead;
            userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP4_DefaultPage;
            userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP4_DefaultPage;
        }

        /// <summary>
        /// Same search and re-read as the LP4 handler, for the tab named LP3 and its LP3 members.
        /// </summary>
        private void E84View_ConfigChanged2(object sender)
        {
            NewE84Info userControl = null;
            foreach (TabItem item in this.root.Items)
            {
                userControl = (NewE84Info)item.Content;
                // The first tab named LP3 wins.
                if (userControl.LoadPortName == "LP3")
                {
                    break;
                }
            }
            // Null only for an empty tab list.
            if (userControl == null)
                return;

            userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_PLInService;
            userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_PLInService;
            userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_DataReadSize;
            userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_DataReadSize;
            userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_StartPage;
            userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_StartPage;
            userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_EnableAutoCarrierIdRead;
            userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_EnableAutoCarrierIdRead;
            userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP3_DefaultPage;
            userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP3_DefaultPage;
        }

        /// <summary>
        /// LP2 handler despite having no suffix; same steps as the others with LP2 members.
        /// </summary>
        private void E84View_ConfigChanged(object sender)
        {
            NewE84Info userControl = null;
            foreach (TabItem item in this.root.Items)
            {
                userControl = (NewE84Info)item.Content;
                // The first tab named LP2 wins.
                if (userControl.LoadPortName == "LP2")
                {
                    break;
                }
            }
            // Null only when root has no items.
            if (userControl == null)
                return;

            userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_PLInService;
            userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_PLInService;
            userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_DataReadSize;
            userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_DataReadSize;
            userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_StartPage;
            userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_StartPage;
            userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_EnableAutoCarrierIdRead;
            userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_EnableAutoCarrierIdRead;
            userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP2_DefaultPage;
            userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP2_DefaultPage;
        }

        /// <summary>
        /// LP1 handler; same search and re-read with LP1 members.
        /// </summary>
        private void E84View_ConfigChanged1(object sender)
        {
            NewE84Info userControl = null;
            foreach (TabItem item in this.root.Items)
            {
                userControl = (NewE84Info)item.Content;
                // The first tab named LP1 wins.
                if (userControl.LoadPortName == "LP1")
                {
                    break;
                }
            }
            // Null only when root has no items.
            if (userControl == null)
                return;

            userControl.PLInService.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_PLInService;
            userControl.PLInService.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_PLInService;
            userControl.PLDataReadSize.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_DataReadSize;
            userControl.PLDataReadSize.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_DataReadSize;
            userControl.PLStartPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_StartPage;
            userControl.PLStartPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_StartPage;
            userControl.PLEnableAutoCarrierIdRead.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_EnableAutoCarrierIdRead;
            userControl.PLEnableAutoCarrierIdRead.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_EnableAutoCarrierIdRead;
            userControl.PLDefaultPage.ScFeedback = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigFeedback.LoadPort_LP1_DefaultPage;
            userControl.PLDefaultPage.ScSetPoint = (userControl.ConfigBorder.DataContext as NewE84InfoViewModel).ConfigSetPoint.LoadPort_LP1_DefaultPage;
        }

        /// <summary>
        /// Wiring waits for Loaded because the tabs and their view models must exist first. Each
        /// Loaded event runs the wiring again; each event subscription replaces the one before.
        /// </summary>
        private void E84Info_Loaded(object sender, RoutedEventArgs e)
        {
            // sender and e are ignored: whichever element raised Loaded, every tab is wired again.
            this.SetControlDefaultValue();
        }

        #endregion
    }
}
