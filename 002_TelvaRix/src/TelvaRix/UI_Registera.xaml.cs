/*
 * Collects registration details, stores them in the current user's registry key and in a
 * serialised .sys record through DordeZa.GblVal, and then tries to activate the product. On load,
 * InitValues reads the MAC address and disk serial and refills the fields from the registry. The
 * Register button picks one of three paths from the network flags given to the constructor. A fast
 * online request fetches a product key and validates it. A slow connection opens a registration
 * page in the browser. Offline, the details are copied to the clipboard. passwordEntry validates a
 * key and, on success, marks both stores as registered; the online path and the Apply button both
 * go through it.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace TelvaRix
{
    /// <summary>
    /// Interaction logic for UI_Registera.xaml
    /// </summary>
    public partial class UI_Registera : UserControl
    {
        private Button MainWindow_btn_Next;
        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER that the register methods write to. Both
        /// constructors set it from Vars.HKEY_CURRENT_USER_SETTINGS. InitValues reads that same
        /// value directly instead of using this field.
        /// </summary>
        private string path;
        /// <summary>
        /// Shared instance. It holds the first control built through the parameterised constructor,
        /// or the one getInstance creates.
        /// </summary>
        private static UI_Registera _view;
        /// <summary>
        /// Set only by the parameterised constructor, so an instance made by the parameterless one
        /// has both flags false and takes the offline path.
        /// </summary>
        private bool SlowSpeed;
        private bool IsNetworkAvailable;
       
        /// <summary>
        /// Filled in InitValues from BrandLicense, so this field and the next have values only
        /// after the control has loaded. Both go into the online request, the browser URL and the
        /// clipboard text.
        /// </summary>
        private string txtmacaddress;
        private string txthardwareserial;
        /// <summary>
        /// Parameterless constructor. It sets the registry path but neither network flag.
        /// </summary>
        public UI_Registera()
        {
            InitializeComponent();
            path = Vars.HKEY_CURRENT_USER_SETTINGS;          
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {               
            // InitValues runs on every Loaded event, so re-showing the control reloads the
            // registry values and hardware identifiers.
            InitValues();
            
           
        }
        public void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Returns the shared instance, creating one with no button and both flags false (offline
        /// mode) if none exists yet.
        /// </summary>
        public static UI_Registera getInstance()
        {
            if (_view == null)
                _view = new UI_Registera(null, false, false);
            return _view;
        }

        public UI_Registera(Button btn_Next, bool slowspeed, bool IsNetavailable)
        {
            InitializeComponent();
            MainWindow_btn_Next = btn_Next;
            // A later instance does not replace the shared one; only the first instance built is
            // kept.
            if (_view == null)
                _view = this;

          
            path = Vars.HKEY_CURRENT_USER_SETTINGS;
            SlowSpeed = slowspeed;
            IsNetworkAvailable = IsNetavailable;
            
        }
        /// <summary>
        /// Online registration. It first stores the trimmed fields with Registered "false" and an
        /// empty password, then asks ws.GetAuthCode for a product key. A returned key is shown in
        /// txtKey and checked by passwordEntry, and only a validated key is sent on with
        /// SaveAuthCode.
        /// </summary>
        private void btnRegister_Click()
        {
            this.Cursor = Cursors.Wait;
            
            // The button stays disabled after success and after a save error. It is re-enabled
            // only when GetAuthCode fails or the returned key does not validate.
            btnRegister.IsEnabled = false;
            RegistryKey key = Registry.CurrentUser;
            // CreateSubKey opens the subkey, or creates it first if it does not exist.
            key = key.CreateSubKey(path);
            key.SetValue("UserName", txtUserName.Text.Trim());
            key.SetValue("CompanyName", txtcompany.Text.Trim());
            key.SetValue("SerialKey", txtSerialKey.Text.Trim());
            key.SetValue("Email", txtEmail.Text.Trim());
            key.SetValue("Phone", txtPhone.Text.Trim());
            key.SetValue("Address", txtAddress.Text.Trim());
            // The state is reset to unregistered before the request; passwordEntry sets it to
            // "true" only when a key validates.
            key.SetValue("Registered", "false");
            key.SetValue("CADProgram", txtProductName.Text.Trim());
            key.SetValue("Password", string.Empty);

            // The .sys record is updated only when DeserialiseObject returns an object. When it
            // yields null, nothing is written to the file here.
            DordeZa.IxdeRoRegistry cadreg = DordeZa.GblVal.DeserialiseObject<DordeZa.IxdeRoRegistry>(DordeZa.GblVal.sysfilename);
            if (cadreg != null)
            {
                cadreg.UserName = txtUserName.Text.Trim(); 
                cadreg.CompanyName = txtcompany.Text.Trim(); 
                cadreg.SerialKey = txtSerialKey.Text.Trim();
                cadreg.Email = txtEmail.Text.Trim();
                cadreg.Phone = txtPhone.Text.Trim();
                cadreg.Address = txtAddress.Text.Trim();
                cadreg.Registered = "false";
                cadreg.CADProgram = txtProductName.Text.Trim();
                cadreg.Password = string.Empty; 
                cadreg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                DordeZa.GblVal.SerialiseObject<DordeZa.IxdeRoRegistry>(cadreg, DordeZa.GblVal.sysfilename);
            }

            DordeZa.GetLicenseBL ws = new DordeZa.GetLicenseBL();
            StringBuilder sub = new StringBuilder();
            // The error text is built once and shown by both the GetAuthCode failure branch and
            // the eight-part key branch.
            sub.AppendLine("Fel vid registrering!");

            sub.AppendLine("Licensnummer till programmet är redan registrerat eller ogiltigt.");
            sub.AppendLine("Kontakta återförsäljaren för att utreda orsak och åtgärda problemet.");

            // Sends every field plus the hardware serial and MAC address. When the call returns
            // true, ws.ProductKey holds the result used below.
            if (ws.GetAuthCode(txtcompany.Text.Trim(), txtEmail.Text.Trim(),
                    txtPhone.Text.Trim(), txtAddress.Text.Trim(),
                    txtProductName.Text.Trim(), txtUserName.Text.Trim(),
                    txthardwareserial.Trim(),
                    txtSerialKey.Text.Trim(), txtmacaddress.Trim()))
            {

                txtKey.Text = ws.ProductKey;
                // On success passwordEntry has already written the key as Password and set
                // Registered to "true" in the registry and the record.
                bool pswint = passwordEntry(txtKey.Text.Trim(), txtUserName.Text.Trim(), txtSerialKey.Text.Trim());
          
                if (pswint)
                {
                    //save customer details
                    if (ws.SaveAuthCode(txtcompany.Text.Trim(), txtEmail.Text.Trim(),
                        txtPhone.Text.Trim(), txtAddress.Text.Trim(),
                        txtProductName.Text.Trim(), txtUserName.Text.Trim(),
                        txthardwareserial.Trim(),
                        txtSerialKey.Text.Trim(), txtmacaddress.Trim(), ws.ProductKey))
                    {
                        // The string result is compared case-insensitively, so "True" and "TRUE"
                        // also count as saved.
                        if (ws.SaveAuthCodeResult.ToLower() == "true")
                        {
                            btnRegister.Content = DordeZa.GblVal.brandcatpion + " är registrerad";    
                        }
                        else
                        {
                            MessageBox.Show("error in save customer details " + ws.SaveAuthCodeResult);
                        }
                    }
                    else
                    {
                        MessageBox.Show("error in save customer details " + ws.ErrorLog);
                    }
                }
                else
                {
                    btnRegister.IsEnabled = true;

                    // A rejected ProductKey that splits into exactly eight dash-separated parts,
                    // such as "A-B-C-D-E-F-G-H", gets the generic error text. Any other value is
                    // shown as the message itself.
                    if (ws.ProductKey.Split('-').Length == 8)
                    {
                        MessageBox.Show(sub.ToString());
                    }
                    else
                    {   
                        MessageBox.Show(ws.ProductKey);
                    }
                }
            }
            else
            {
                MessageBox.Show(sub.ToString());
                btnRegister.IsEnabled = true;
            }
            // Every outcome ends here, and btnApply_Click validates txtKey again. Unless txtKey
            // holds a key that validates, the app shows the serial-number message and exits.
            this.Cursor = Cursors.Arrow;
            btnApply_Click(null, null);
        }
        /// <summary>
        /// Calls ValidateLicense with user name, serial and key, an order that differs from this
        /// method's parameters. On success it writes the key, details and Registered "true" to the
        /// registry and the record, relabels the button, and returns true. On failure it writes
        /// only Registered "false".
        /// </summary>
        private bool passwordEntry(string pass, string username, string serialkey)
        {
            DordeZa.BrandLicense authobj = new DordeZa.BrandLicense();
            RegistryKey key = Registry.CurrentUser;
            key = key.CreateSubKey(path);


            if (authobj.ValidateLicense(username, serialkey, pass))
            {
                if (key != null)
                {
                    key.SetValue("Password", pass);
                    key.SetValue("UserName", username);
                    key.SetValue("SerialKey", serialkey);
                    // Email, phone and address are written here untrimmed, unlike the trimmed
                    // values the register paths store.
                    key.SetValue("Email", txtEmail.Text);
                    key.SetValue("Phone", txtPhone.Text);
                    key.SetValue("Address", txtAddress.Text);
                    key.SetValue("Registered", "true");
                    btnRegister.Content = DordeZa.GblVal.brandcatpion + " är registrerad";


                    DordeZa.IxdeRoRegistry cadreg = DordeZa.GblVal.DeserialiseObject<DordeZa.IxdeRoRegistry>(DordeZa.GblVal.sysfilename);
                    if (cadreg != null)
                    {
                        cadreg.Password = pass; 
                        cadreg.UserName = username;
                        cadreg.SerialKey = serialkey;
                        cadreg.Email = txtEmail.Text;
                        cadreg.Phone = txtPhone.Text;
                        cadreg.Address = txtAddress.Text;
                        cadreg.Registered = "true";
                        cadreg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                        DordeZa.GblVal.SerialiseObject<DordeZa.IxdeRoRegistry>(cadreg, DordeZa.GblVal.sysfilename);
                }
                }
                return true;
            }
            else
            {
                key.SetValue("Registered", "false");
                return false;
            }
        }
        /// <summary>
        /// Routing: with network and normal speed it runs the online request, and with network but
        /// slow speed it opens the browser page. With no network it stores the details locally and
        /// copies them to the clipboard.
        /// </summary>
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            if (IsNetworkAvailable)
            {   
                if (!SlowSpeed)
                {
                    btnRegister_Click();
                }
                else
                {                  
                   InvokeRegisterSlowSpeed();
                }
            }
            else
            {

                RegistryKey key = Registry.CurrentUser;
                key = key.CreateSubKey(path);
                // The offline path stores the raw field text in the registry, while the .sys
                // record below gets trimmed values.
                key.SetValue("UserName", txtUserName.Text);
                key.SetValue("CompanyName", txtcompany.Text);
                key.SetValue("SerialKey", txtSerialKey.Text);
                key.SetValue("Email", txtEmail.Text);
                key.SetValue("Phone", txtPhone.Text);
                key.SetValue("Address", txtAddress.Text);
                key.SetValue("Registered", "false");
                key.SetValue("CADProgram", txtProductName.Text);
                key.SetValue("Password", string.Empty);

                DordeZa.IxdeRoRegistry cadreg = DordeZa.GblVal.DeserialiseObject<DordeZa.IxdeRoRegistry>(DordeZa.GblVal.sysfilename);
                if (cadreg != null)
                {
                    cadreg.UserName = txtUserName.Text.Trim(); 
                    cadreg.CompanyName = txtcompany.Text.Trim();
                    cadreg.SerialKey = txtSerialKey.Text.Trim();                    
                    cadreg.Email = txtEmail.Text.Trim();
                    cadreg.Phone = txtPhone.Text.Trim();
                    cadreg.Address = txtAddress.Text.Trim();
                    cadreg.Registered = "false";
                    cadreg.CADProgram = txtProductName.Text.Trim();
                    cadreg.Password  = string.Empty;
                    cadreg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                    DordeZa.GblVal.SerialiseObject<DordeZa.IxdeRoRegistry>(cadreg, DordeZa.GblVal.sysfilename);
                }

                // A clipboard failure is reported with its message and stack trace instead of
                // being thrown out of the click handler.
                try
                {
                    setclipboard();
                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "  " + ex.StackTrace);
                    
                }
              
            }
        }
        /// <summary>
        /// Builds the clipboard text from the current field values: a header line naming where to
        /// send it, then one "Label : value" line per field with a single-space line after each. It
        /// places the text on the clipboard and confirms with a message box.
        /// </summary>
        private void setclipboard()
        {
            StringBuilder clip = new StringBuilder();
            clip.AppendLine("Skicka registeringstexten till registrera@licensing.example");
            clip.AppendLine(" ");
            clip.AppendLine("User Name : " + txtUserName.Text);
            clip.AppendLine(" ");
            clip.AppendLine("Company Name : " + txtcompany.Text);
            clip.AppendLine(" ");
            clip.AppendLine("Email : " + txtEmail.Text);
            clip.AppendLine(" ");
            clip.AppendLine("Phone No. : " + txtPhone.Text);
            clip.AppendLine(" ");
            clip.AppendLine("Address : " + txtAddress.Text);
            clip.AppendLine(" ");
            clip.AppendLine("Serial Key : " + txtSerialKey.Text);
            clip.AppendLine(" ");
            clip.AppendLine("CAD Product Name : " + txtProductName.Text);
            clip.AppendLine(" ");
            clip.AppendLine("Hardware Serial : " + txthardwareserial);
            clip.AppendLine(" ");
            clip.AppendLine("Mac Address : " + txtmacaddress);
            clip.AppendLine(" ");
            clip.AppendLine("Application : " + DordeZa.GblVal.brandcatpion);
            clip.AppendLine(" ");

            Clipboard.SetText(clip.ToString());
            MessageBox.Show("Kopieras data till Urklipp", "Registrera IxdeRo EL LT");
        }
        /// <summary>
        /// Same layout as the other overload, but the user fields come from the given record. The
        /// hardware serial and MAC address still come from this control's fields.
        /// </summary>
        private void setclipboard(DordeZa.IxdeRoRegistry cadreg)
        {
            StringBuilder clip = new StringBuilder();
            clip.AppendLine("Skicka registeringstexten till registrera@licensing.example");
            clip.AppendLine(" ");
            clip.AppendLine("User Name : " + cadreg.UserName);
            clip.AppendLine(" ");
            clip.AppendLine("Company Name : " + cadreg.CompanyName);
            clip.AppendLine(" ");
            clip.AppendLine("Email : " + cadreg.Email);
            clip.AppendLine(" ");
            clip.AppendLine("Phone No. : " + cadreg.Phone);
            clip.AppendLine(" ");
            clip.AppendLine("Address : " + cadreg.Address);
            clip.AppendLine(" ");
            clip.AppendLine("Serial Key : " + cadreg.SerialKey);
            clip.AppendLine(" ");
            clip.AppendLine("CAD Product Name : " + cadreg.CADProgram);
            clip.AppendLine(" ");
            clip.AppendLine("Hardware Serial : " + txthardwareserial);
            clip.AppendLine(" ");
            clip.AppendLine("Mac Address : " + txtmacaddress);
            clip.AppendLine(" ");
            clip.AppendLine("Application : " + DordeZa.GblVal.brandcatpion);
            clip.AppendLine(" ");

            Clipboard.SetText(clip.ToString());
            MessageBox.Show("Kopieras data till Urklipp", "Registrera IxdeRo EL LT");
        }
        /// <summary>
        /// Null becomes an empty string; anything else is percent-escaped, so "A&amp;B" becomes
        /// "A%26B" and cannot break the query string.
        /// </summary>
        private static string UrlValue(string value)
        {
            return value == null ? string.Empty : Uri.EscapeDataString(value);
        }
        /// <summary>
        /// Slow-connection path. It saves the details as unregistered, like the online path, then
        /// hands a registration URL carrying every field to Process.Start. InitValues shows txtKey
        /// and btnApply in this mode so a key can be applied afterwards.
        /// </summary>
        private void InvokeRegisterSlowSpeed()
        {
     

          
            RegistryKey key = Registry.CurrentUser;
            key = key.CreateSubKey(path);
            key.SetValue("UserName", txtUserName.Text.Trim());
            key.SetValue("CompanyName", txtcompany.Text.Trim());
            key.SetValue("SerialKey", txtSerialKey.Text.Trim());
            key.SetValue("Email", txtEmail.Text.Trim());
            key.SetValue("Phone", txtPhone.Text.Trim());
            key.SetValue("Address", txtAddress.Text.Trim());
            key.SetValue("Registered", "false");
            key.SetValue("CADProgram", txtProductName.Text.Trim());
            key.SetValue("Password", string.Empty);

            DordeZa.IxdeRoRegistry cadreg = DordeZa.GblVal.DeserialiseObject<DordeZa.IxdeRoRegistry>(DordeZa.GblVal.sysfilename);
            if (cadreg != null)
            {
                cadreg.UserName = txtUserName.Text.Trim(); 
                cadreg.CompanyName = txtcompany.Text.Trim();
                cadreg.SerialKey = txtSerialKey.Text.Trim();
                cadreg.Email = txtEmail.Text.Trim();
                cadreg.Phone = txtPhone.Text.Trim();
                cadreg.Address = txtAddress.Text.Trim();
                cadreg.Registered = "false";
                cadreg.CADProgram = txtProductName.Text.Trim();
                cadreg.Password = string.Empty;
                cadreg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                DordeZa.GblVal.SerialiseObject<DordeZa.IxdeRoRegistry>(cadreg, DordeZa.GblVal.sysfilename);
            }


            var _URL = "http://licensing.example/Register/Register.aspx?" +
                        "ProductName=" + UrlValue(txtProductName.Text) +
                        "&HardwareSerial=" + UrlValue(txthardwareserial) +
                        "&SerialKey=" + UrlValue(txtSerialKey.Text) +
                        "&MACAddress=" + UrlValue(txtmacaddress) +
                        "&UserName=" + UrlValue(txtUserName.Text) +
                        "&ApplicationCode=" + UrlValue(txtSerialKey.Text.Split('-').First()) +
                        "&CompanyName=" + UrlValue(txtcompany.Text) +
                        "&Email=" + UrlValue(txtEmail.Text) +
                        "&Phone=" + UrlValue(txtPhone.Text) +
                        "&Address=" + UrlValue(txtAddress.Text);

            System.Diagnostics.Process.Start(_URL);

        }
        /// <summary>
        /// Loads the .sys record, read from a path built from Vars.IxdeRopath and brandfilename,
        /// into GblVal.IxdeRoReg. If none is loaded, it saves a fresh unregistered record to
        /// GblVal.sysfilename. It then reads the hardware identifiers, sets the product name,
        /// refills the fields from the registry, and sets the button text and key-entry visibility
        /// from the network flags.
        /// </summary>
        public void InitValues()
        {
            string sysFilename = Vars.IxdeRopath + "\\" + DordeZa.GblVal.brandfilename + ".sys";
            DordeZa.GblVal.IxdeRoReg = DordeZa.GblVal.DeserialiseObject<DordeZa.IxdeRoRegistry>(sysFilename);
            if (DordeZa.GblVal.IxdeRoReg == null)
            {
                DordeZa.IxdeRoRegistry cadreg = new DordeZa.IxdeRoRegistry();
                cadreg.UserName = txtUserName.Text.Trim();
                cadreg.CompanyName = txtcompany.Text.Trim(); 
                cadreg.SerialKey = txtSerialKey.Text.Trim();
                cadreg.Email = txtEmail.Text.Trim();
                cadreg.Phone = txtPhone.Text.Trim();
                cadreg.Address = txtAddress.Text.Trim();
                cadreg.Registered = "false";
                cadreg.CADProgram = txtProductName.Text.Trim();
                cadreg.Password = string.Empty;
                cadreg.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                DordeZa.GblVal.SerialiseObject<DordeZa.IxdeRoRegistry>(cadreg, DordeZa.GblVal.sysfilename);
            }
            DordeZa.BrandLicense BrandLicense = new DordeZa.BrandLicense();
            txtmacaddress = BrandLicense.GetMACAddress();
            txthardwareserial = BrandLicense.GetHardDiskSerial();
            txtProductName.Text = DordeZa.GblVal.CADProductNameToInstall;

            string productcode = Vars.HKEY_CURRENT_USER_SETTINGS;
            DordeZa.Secure sec = new DordeZa.Secure();
            string password = sec.GetPassword(productcode);
            RegistryKey key = Registry.CurrentUser;
            key = key.CreateSubKey(productcode);
            // The "as string" cast gives null when the value is missing. The branch below replaces
            // that null with an empty string so the ToLower call in the offline check does not run
            // on null.
            var registered = key.GetValue("Registered") as string;
            var registerpassword = string.Empty;
            if (key.GetValue("Registered") == null)
            {
                registerpassword = key.GetValue("Password") as string;
                if (key.GetValue("Password") as string == null)
                {
                    registerpassword = string.Empty;
                }
                registered = string.Empty;
            }

            var username = key.GetValue("UserName") as string;
            var company = key.GetValue("CompanyName") as string;
            var serialkey = key.GetValue("SerialKey") as string;
            var email = key.GetValue("Email") as string;
            var phone = key.GetValue("Phone") as string;
            var address = key.GetValue("Address") as string;
            // Each field is overwritten only when the registry holds a value for it; otherwise the
            // text set in XAML stays.
            if (key.GetValue("Email") != null)
            {
                txtEmail.Text = email;
            }
            if (key.GetValue("Phone") != null)
            {
                txtPhone.Text = phone;
            }
            if (key.GetValue("Address") != null)
            {
                txtAddress.Text = address;
            }
            if (key.GetValue("UserName") != null)
            {
                txtUserName.Text = username;
            }
            else
            {
                username = string.Empty;
            }
            if (key.GetValue("CompanyName") != null)
            {
                txtcompany.Text = company;
            }

            if (key.GetValue("SerialKey") == null)
            {
                serialkey = string.Empty;
            }
            else
            {
                txtSerialKey.Text = serialkey;
            }
            // Offline and not yet registered: the user is told there is no internet connection,
            // and the button is relabelled for the clipboard copy.
            if (!IsNetworkAvailable)
            {
                if (registered.ToLower() != "true")
                {
                    MessageBox.Show("Datorn saknar internet anslutning.");                   
                    btnRegister.Content = "Kopiera till klippbordet";
                }
            }
            else
            {
                
            }
            // The key image, key box and Apply button are shown whenever a key must be entered by
            // hand, that is offline or on a slow connection. They are hidden on the fast online
            // path, where the key arrives from GetAuthCode.
            if (IsNetworkAvailable)
            {
                if (SlowSpeed)
                {
                    btnRegister.Content = "Instabil internet anslutning";

                    keyImage.Visibility = Visibility.Visible;
                    txtKey.Visibility = Visibility.Visible;
                    btnApply.Visibility = Visibility.Visible;


                }
                else
                {
                    keyImage.Visibility = Visibility.Collapsed;
                    txtKey.Visibility = Visibility.Collapsed;
                    btnApply.Visibility = Visibility.Collapsed;

                }
            }
            else
            {
                keyImage.Visibility = Visibility.Visible;
                txtKey.Visibility = Visibility.Visible;
                btnApply.Visibility = Visibility.Visible;
            }

            // After load, an unregistered state never keeps a stored password.
            if (key.GetValue("Registered") as string == "false")
            {
                key.SetValue("Password", string.Empty);
            }
        }
    
        /// <summary>
        /// Validates txtKey with the untrimmed user name and serial. On success it thanks the user,
        /// clears MainWindow's dockPanel1 and has MainWindow load its next view. On failure it
        /// shows an error and ends the process with exit code 0.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            bool validKey = passwordEntry(txtKey.Text, txtUserName.Text, txtSerialKey.Text);
            if (validKey)
            {
                btnRegister.Content = DordeZa.GblVal.brandcatpion + " är registrerad";
                System.Windows.Forms.MessageBox.Show("Tack för aktivering av " + DordeZa.GblVal.brandcatpion, "Activate", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                MainWindow.getInstance().dockPanel1.Children.Clear();

                MainWindow.getInstance().LoadProgress16Sep2014();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Serienumret sitter på installationsmediet.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// The tooltip text is reassigned each time it opens, so it always matches the current
        /// network flag.
        /// </summary>
        private void btnRegister_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            if (IsNetworkAvailable)
            {
                btnRegister.ToolTip = "När alla uppgifter är ifyllda i fälten aktiveras Registrera online.\nUppgifterna skickas och bearbetas samt att en \naktivering returneras till applikationen.";
            }
            else
            {
                btnRegister.ToolTip = "Kopierar all information i dialogen för att klistras in i ett mail";
            }
        }
       
    }
}
