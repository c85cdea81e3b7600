/*
 * Shows the installer's closing page. On load it clears two labels, sets a wait cursor and starts
 * a thread that only queues work to the UI thread through Dispatcher.BeginInvoke, since WPF
 * controls may be touched only by their owning thread. The queued steps fill the Swedish restart
 * notice, the header, the finish caption and the launch checkbox text. They then restore both
 * cursors and enable the main window's Cancel button, which is relabelled as the finish button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Threading;
using System.Management;


namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_Finish.xaml
    /// </summary>
    public partial class UI_Finish : UserControl
    {
        public UI_Finish()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {     
            Button finbutton = MainWindow.getInstance().btn_Cancel;
            lbl_Header1.Content = "";
            label1.Content = "";
            this.Cursor = Cursors.Wait;
            // The controls are captured here on the UI thread and handed to the worker, which
            // returns as soon as everything is queued.
            Thread thread1 = new Thread(() => DoLongRunningProcess(this, MainWindow.getInstance(), label2, label1, lbl_Header1, lbl_Header, finbutton));
            thread1.Start();

        }
     
        private void DoLongRunningProcess(UI_Finish uifinish, MainWindow mainwnd, Label progressLabel,  Label lblRetsart, Label lblheader1, Label lblheader, Button finishbutton)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { progressLabel.SetValue(Label.ContentProperty, ""); }), null);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { lblheader.SetValue(Label.ContentProperty, ""); }), null);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { lblRetsart.SetValue(Label.ContentProperty, "Starta om datorn för att installationen skall slutföras"); }), null);
             
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { lblheader1.SetValue(Label.ContentProperty, "Installation av " + Vars.vvscaption + " är klar"); }), null);
        
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { finishbutton.SetValue(Button.ContentProperty, "Slutför installation"); }), null);
          
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { chk_open_ixderovvs.SetValue(System.Windows.Controls.CheckBox.ContentProperty, "Starta : " + Vars.vvscaption + " för " + Vars.InstalledProductName); }), null);

            // All items share Background priority, so they run in queue order and the cursors
            // switch back only after the texts are set.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { uifinish.SetValue(UserControl.CursorProperty, Cursors.Arrow); }), null);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { mainwnd.SetValue(Window.CursorProperty, Cursors.Arrow); }), null);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new SendOrPostCallback(delegate { mainwnd.btn_Cancel.SetValue(Button.IsEnabledProperty, true); }), null);
               
        }




    }
}
