/*
 * Decides at startup whether the application may run. It works from license data and dated values
 * kept under a current-user registry key, a shared in-memory record on GblVal.IxdeRoReg, and an
 * XML "LT.config" file. Algorithm is the entry point: it assigns globalPath, which every private
 * helper then uses to open the same key, so it must run before them. A validated license goes
 * through a registration-period count, and anything else goes through a trial count based on
 * encrypted install and last-use dates. A clock set back or a blacklist mark blocks the run, and
 * helpers report back as strings ("Error", "Expired", "First" or a day count) that Algorithm turns
 * into dialogs and a bool.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace DordeZa
{
    public class Secure
    {
        /// <summary>
        /// Subkey path under HKEY_CURRENT_USER, assigned by Algorithm from its second argument;
        /// every helper except GetPassword opens its key from this value, so they depend on
        /// Algorithm having set it first.
        /// </summary>
        public string globalPath;


        /// <summary>
        /// Stamps both the install date and the last-use date with today's date in dd-MM-yyyy form,
        /// encrypted, in the registry and in the in-memory record. It is called only from
        /// Algorithm's first-trial branch, after checkfirstDate has reported that no Install value
        /// exists.
        /// </summary>
        private void firstTime()
        {
             RegistryKey rk = Registry.CurrentUser;
             // CreateSubKey opens the key when it exists and creates it otherwise, so this also
             // works on the very first run and yields a writable key for the SetValue calls below.
             rk = rk.CreateSubKey(globalPath);

            DateTime d = DateTime.Now;
            string s = d.ToString("dd-MM-yyyy");
            rk.SetValue("Install", GblVal.Encrypt(s));
            rk.SetValue("Use", GblVal.Encrypt(s));
            GblVal.IxdeRoReg.Install = GblVal.Encrypt(s);
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(s);
            GblVal.AppendLog("calling firstTime");
        }

        /// <summary>
        /// Returns the sentinel "First" when the Install value is absent, otherwise the decrypted
        /// install date string; Algorithm only compares the result against "First".
        /// </summary>
        private String checkfirstDate()
        {
          RegistryKey rk = Registry.CurrentUser;
          rk = rk.CreateSubKey(globalPath);

          string i = (string)rk.GetValue("Install");


          if (rk.GetValue("Install") == null) return "First";
          else
            return GblVal.Dycrypt(i);
        }

        /// <summary>
        /// True at once when the in-memory record already says Registered is "true" (any casing)
        /// and holds a non-empty Password; otherwise the registry UserName and SerialKey plus the
        /// given password go to BrandLicense.ValidateLicense.
        /// </summary>
        bool checkPassword(String pass)
        {
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
           

            string username = (string)rk.GetValue("UserName");
            string serialKey = (string)rk.GetValue("SerialKey");

            // Missing registry values become empty strings, so the validator never receives null
            // for the name or key from this method.
            if (rk.GetValue("UserName") == null)
            {
                username = string.Empty;
            }
            if (rk.GetValue("SerialKey") == null)
            {
                serialKey = string.Empty;
            }

            if (GblVal.IxdeRoReg != null && GblVal.IxdeRoReg.Registered != null && GblVal.IxdeRoReg.Registered.ToLower() == "true" && GblVal.IxdeRoReg.Password != null && GblVal.IxdeRoReg.Password != string.Empty)
            {
                return true;
            }
            else
            {
                BrandLicense bl = new BrandLicense();
                
                return bl.ValidateLicense(username, serialKey, pass);
               
            }

        }

        /// <summary>
        /// Unlike the other helpers, this reads from the path passed in rather than globalPath, and
        /// returns an empty string when no Password value exists.
        /// </summary>
        public string GetPassword(string regpath)
        {
             RegistryKey rk = Registry.CurrentUser;
             rk = rk.CreateSubKey(regpath);
            string i = (string)rk.GetValue("Password");
            if (i != null)
            {
                return i;
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Counts the days left in a registered license as TotalDays plus 30 extra days minus the
        /// days since RegisteredDate. With TotalDays 365 and registration 100 days ago it returns
        /// "295"; at 400 days ago the result is 395 - 400 = -5, which is stored as DaysLeft and
        /// "Expired" is returned. It returns "Error" when today is earlier than the last-use date
        /// or the registration date.
        /// </summary>
        public string  dayDifPutPresent_3year()
        {
            DateTime dt_today = DateTime.Now;
            string strdate_today = dt_today.ToString("dd-MM-yyyy");
            GblVal.AppendLog("string today = " + strdate_today);
            // Formatting today and parsing it back drops the time of day, so both subtractions
            // below compare midnights and TotalDays is a whole number of calendar days.
            DateTime dt_today_p = DateTime.ParseExact(strdate_today, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);

            // The in-memory value wins; the registry RegisteredDate is read only when the record
            // has none.
            if (GblVal.IxdeRoReg.RegisteredDate == null || GblVal.IxdeRoReg.RegisteredDate == string.Empty)
            {
                GblVal.IxdeRoReg.RegisteredDate = (string)rk.GetValue("RegisteredDate");
            }

           string  strdate_registered = GblVal.IxdeRoReg.RegisteredDate;
            GblVal.AppendLog("string registered = " + strdate_registered);
            // RegisteredDate must decrypt to a dd-MM-yyyy string; any other form makes ParseExact
            // throw, and nothing in this method catches it.
            DateTime dt_registered = DateTime.ParseExact(GblVal.Dycrypt(strdate_registered), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan ts = dt_today_p.Subtract(dt_registered);
            int days_registered = (int)ts.TotalDays;




            // Use is read before it is overwritten below, so days_use measures the gap between
            // today and the previous run.
            string stringdate_use = (string)rk.GetValue("Use");
            GblVal.AppendLog("string Use = " + stringdate_use);
            DateTime dt_use = DateTime.ParseExact(GblVal.Dycrypt(stringdate_use), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan ts1 = dt_today_p.Subtract(dt_use);//use
            int days_use = (int)ts1.TotalDays;




            // Use is rewritten to today before the result is decided, so even an "Error" or
            // "Expired" outcome leaves today as the stored last-use date.
            rk.SetValue("Use", GblVal.Encrypt(strdate_today));
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(strdate_today);

            // Re-read only so the log shows the registry and in-memory values side by side.
            stringdate_use = (string)rk.GetValue("Use");
            GblVal.AppendLog("after save use value in registry = " + stringdate_use + ", value in sysfile = " + GblVal.IxdeRoReg.Use);


            if (GblVal.IxdeRoReg.TotalDays == null || GblVal.IxdeRoReg.TotalDays == string.Empty)
            {
                GblVal.IxdeRoReg.TotalDays = (string)rk.GetValue("TotalDays");
            }
            // Convert.ToInt32 turns a null string into 0, so a missing TotalDays leaves only the
            // 30 extra days; non-numeric text throws FormatException.
            int trialdaysAdd = Convert.ToInt32(GblVal.IxdeRoReg.TotalDays);
            if (days_use >= 0)
            {
                if (days_registered >= 0)
                {
                    // The boundary is inclusive: when days_registered equals TotalDays + 30 the
                    // method returns "0" rather than "Expired".
                    if (days_registered <= (trialdaysAdd + 30))
                    {
                        return Convert.ToString(trialdaysAdd + 30 - days_registered);
                    }
                    else
                    {
                        // DaysLeft is persisted here only for the expired case; for a remaining
                        // period Algorithm stores the returned count itself.
                        GblVal.IxdeRoReg.DaysLeft = Convert.ToString(trialdaysAdd + 30 - days_registered);
                        rk.SetValue("DaysLeft", Convert.ToString(trialdaysAdd + 30 - days_registered));
                        return "Expired";
                    }
                }
                else
                    return "Error";
            }
            else
                return "Error";

        }


        /// <summary>
        /// Trial counterpart of dayDifPutPresent_3year: the base date is Install and the allowance
        /// is TotalTrialDays. With the default of 30 and an install 12 days ago it returns "18"; a
        /// last-use date or install date later than today gives "Error".
        /// </summary>
        string dayDifPutPresent()
        {
            DateTime dt_today = DateTime.Now;
            string strdate_today = dt_today.ToString("dd-MM-yyyy");
            GblVal.AppendLog("string today = " + strdate_today);
            DateTime dt_today_p = DateTime.ParseExact(strdate_today, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);

            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
            string stringdate_install = (string)rk.GetValue("Install");
            GblVal.AppendLog("string Install = " + stringdate_install);
            DateTime dt_install = DateTime.ParseExact(GblVal.Dycrypt(stringdate_install), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan ts = dt_today_p.Subtract(dt_install);
            int days_install = (int)ts.TotalDays;




            string stringdate_use = (string)rk.GetValue("Use");
            GblVal.AppendLog("string Use = " + stringdate_use);
            DateTime dt_use = DateTime.ParseExact(GblVal.Dycrypt(stringdate_use), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
            TimeSpan ts1 = dt_today_p.Subtract(dt_use);//use
            int days_use = (int)ts1.TotalDays;




            rk.SetValue("Use", GblVal.Encrypt(strdate_today));
            GblVal.IxdeRoReg.Use = GblVal.Encrypt(strdate_today);

            stringdate_use = (string)rk.GetValue("Use");
            GblVal.AppendLog("after save use value in registry = " + stringdate_use + ", value in sysfile = " + GblVal.IxdeRoReg.Use);


            // An empty allowance is written back to the shared record as "30", so later readers of
            // TotalTrialDays also see 30.
            if(GblVal.IxdeRoReg.TotalTrialDays ==null || GblVal.IxdeRoReg.TotalTrialDays == string.Empty)
            {
                GblVal.IxdeRoReg.TotalTrialDays = "30";
            }
            int trialdaysAdd = Convert.ToInt32(GblVal.IxdeRoReg.TotalTrialDays);
            if(days_use>=0)
            {
                if (days_install >= 0)
                {
                    // Inclusive boundary again: on day 30 of a 30-day allowance the result is "0",
                    // and expiry starts on day 31.
                    if (days_install <= trialdaysAdd)
                    {
                        return Convert.ToString(trialdaysAdd - days_install);
                    }
                    else
                    {
                        // The stored DaysLeft here adds a further 30 to the allowance; with a
                        // 30-day allowance and an install 45 days ago it is 30 + 30 - 45 = 15.
                        GblVal.IxdeRoReg.DaysLeft = Convert.ToString(trialdaysAdd + 30 - days_install);
                        rk.SetValue("DaysLeft", Convert.ToString(trialdaysAdd + 30 - days_install));
                        return "Expired";
                    }
                }
                else
                    return "Error";
            }
            else
                return "Error";

        }

        /// <summary>
        /// Variant with a fixed 30-day allowance that parses dates with Convert.ToDateTime and
        /// writes Use in the current culture's short date form, not the dd-MM-yyyy form the other
        /// methods parse; it neither logs nor touches the in-memory record.
        /// </summary>
        string dayDifPutPresent_old()
        {
            DateTime d = DateTime.Now;
            string s = d.ToShortDateString();
            DateTime dPresent = Convert.ToDateTime(s);

            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
            string stringdate = (string)rk.GetValue("Install");
            DateTime dFirst = Convert.ToDateTime(GblVal.Dycrypt(stringdate));
            TimeSpan ts = dPresent.Subtract(dFirst);
            int days = (int)ts.TotalDays;

            //checkuse


            string stringdate_use = (string)rk.GetValue("Use");

            DateTime dt2 = Convert.ToDateTime(GblVal.Dycrypt(stringdate_use));
            TimeSpan ts2 = dPresent.Subtract(dt2);
            int i2 = (int)ts2.TotalDays;
            // As in the other counters, Use is rewritten before the result is chosen.
            rk.SetValue("Use", GblVal.Encrypt(s));

            if (i2 >= 0)
            {

                if (days >= 0) // start >= i >= 30
                {
                    if (days <= 30)
                    {
                        return Convert.ToString(30 - days);
                    }
                    else
                        return "Expired";
                }
                else
                    return "Error";
            }
            else
                return "Error";   
        }

        /// <summary>
        /// Writes an encrypted "True" under Black and marks the in-memory record; from then on
        /// blackListCheck reports true on every run, because it tests only for presence.
        /// </summary>
        public void blackList()
        {
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
            rk.SetValue("Black", GblVal.Encrypt("True"));
            if(GblVal.IxdeRoReg != null)
                GblVal.IxdeRoReg.Black = "true";
        }

        /// <summary>
        /// Only the presence of a Black value counts; its content is neither decrypted nor
        /// compared.
        /// </summary>
        bool blackListCheck()
        {
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
            string b = (string)rk.GetValue("Black");

            if (rk.GetValue("Black") == null) return false;
            else return true;
        }

        /// <summary>
        /// Presence test for an Exported value, content ignored; Algorithm uses it to keep the
        /// license branch closed and to pick the blacklist dialog text.
        /// </summary>
        bool exportedCheck()
        {
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
            string b = (string)rk.GetValue("Exported");

            if (rk.GetValue("Exported") == null) return false;
            else return true;
        }

        /// <summary>
        /// Limits reminders to once per day: it returns false when the stored AlertDate equals
        /// today's dd-MMM-yyyy text. Otherwise it records today and returns true, so a second call
        /// on the same day returns false.
        /// </summary>
        public bool Display30DaysAlert()
        {
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);
            object al = rk.GetValue("AlertDate");
            if (al != null)
            {
                string date = (string)rk.GetValue("AlertDate");
                if (date.ToLower() == System.DateTime.Now.ToString("dd-MMM-yyyy").ToLower())
                {
                    return false;
                }
                else
                {
                    rk.SetValue("AlertDate", System.DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                    return true;
                }
            }
            else
            {
                rk.SetValue("AlertDate", System.DateTime.Now.ToString("dd-MMM-yyyy").ToLower());
                return true;
            }
        }

       

        /// <summary>
        /// Main check; appPassword goes to license validation and pass is the registry subkey path.
        /// Returns true when the application may continue. The branches are the licensed path, the
        /// trial path (first run, running, expired, clock set back) and the blacklist path.
        /// </summary>
        public bool Algorithm(string appPassword,string pass)
        {
            // Must be assigned before any helper runs, since each one opens its key from
            // globalPath.
            globalPath = pass;
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(globalPath);

           

            //1.
            if (checkPassword(appPassword) && !exportedCheck())
            {
                // Reached only when license validation succeeds and no Exported value exists; the
                // Registered flag is written before the period is counted.
                rk.SetValue("Registered", "true");
                GblVal.IxdeRoReg.Registered = "true";
                               

                // Besides returning the day count, this call rewrites Use to today.
                string check3year = dayDifPutPresent_3year();


                if (check3year != "Error" && check3year != "Expired")
                {
                    // More than 30 days left passes silently after storing the count; "31" returns
                    // true with no dialog, while "30" or fewer leads to the reminder below.
                    if (Convert.ToInt32(check3year) > 30)
                    {
                        rk.SetValue("DaysLeft", check3year);
                        GblVal.IxdeRoReg.DaysLeft = check3year;
                        return true;
                    }
                    else
                    {
                        rk.SetValue("DaysLeft", check3year);
                        GblVal.IxdeRoReg.DaysLeft = check3year;
                        string a = "Ni har nu en testversion av " + GblVal.productcaption + " och har " + check3year + " dagar kvar till innan programmet måste aktiveras. För att aktivera programmet öppna rullgardinsmenyn välj Registrera applikation " + GblVal.productcaption + " och följ instruktionerna. Vill du aktivera det nu";
                        StringBuilder sb = new StringBuilder();
                        XmlDocument doc = new XmlDocument();
                        // Reads the serial number to show from the "add" element whose key
                        // attribute equals "serialkey" in any casing; sna stays empty when no such
                        // element exists.
                        doc.Load(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                        var nodes = doc.GetElementsByTagName("add");
                        string sna = string.Empty;
                        var node = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "serialkey").FirstOrDefault();
                        if (node != null)
                            sna = node.Attributes["value"].Value;
                        sb.AppendLine(GblVal.productcaption + " " + sna + " är registrerad. Licensdagar kvar: " + check3year);
                        frmYesNo21WPF f21 = new frmYesNo21WPF();
                        f21.frmYesNo2(sb.ToString(),true);
                        // The reminder appears at most once a day; whether or not it is shown, and
                        // whether or not an extension follows, this branch returns true.
                        if (Display30DaysAlert())
                        {
                            f21.ShowDialog();
                            // Only the No result leads to a license extension; any other result
                            // just closes the form.
                            if (f21.Result == BDialogResult.No)
                            {
                                f21.Close();
                                int sc = 0;
                                // On success the new expiry is the registration date plus
                                // TotalDays, without the 30 extra days counted by
                                // dayDifPutPresent_3year, shown as yyyy-MM-dd.
                                bool extended = GblVal.ExtendLicense(new Form(), ref sc);

                                if (extended)
                                {
                                    string strdate_registered = GblVal.IxdeRoReg.RegisteredDate;
                                    DateTime dt_registered = DateTime.ParseExact(GblVal.Dycrypt(strdate_registered), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    DateTime expiryDate = dt_registered.AddDays(Convert.ToDouble(GblVal.IxdeRoReg.TotalDays));
                                    GblVal.ExpiryDate = expiryDate.ToString("yyyy-MM-dd");
                                    System.Windows.Forms.MessageBox.Show("Licensens giltighetstid har uppdaterats.\nNytt Exp. Datum : " + GblVal.ExpiryDate, GblVal.productcaption + " Förläng licenstid", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                }
                            }
                            else
                            {
                                f21.Close();
                            }
                        }
                        else
                        {
                            return true;
                        }
                        return true;
                    }
                }
                else if (check3year == "Expired")
                {
                    GblVal.IxdeRoReg.Expired = "true";
                    rk.SetValue("Expired", "true");

                    XmlDocument doc = new XmlDocument();
                    doc.Load(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                    var nodes = doc.GetElementsByTagName("add");
                    var node = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
                    if (node != null)
                        node.Attributes["value"].Value = "true";
                    // The document is saved whether or not an "expired" element was found.
                    doc.Save(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");

                    string serialkey = string.Empty;
                    // Reuses the node list of the already loaded document to find the serial
                    // number for the message.
                    var node1 = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "serialkey").FirstOrDefault();
                    if (node1 != null)
                        serialkey = node1.Attributes["value"].Value;

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Licensperioden och förlängningsläget för " + serialkey + " är nu slut. Programment har nu slutat att fungera. \"Förläng licensperiod\"");
                    sb.AppendLine("Vill ni förlänga licensperioden i förtid? Kontakta er återförsäljare.");
                    frmYesNo2WPF f2 = new frmYesNo2WPF();
                    f2.frmYesNo2(sb.ToString(), true);
                    f2.ShowDialog();

                    // The result is compared as integers with DialogResult.None because it is a
                    // BDialogResult; None or Cancel ends the run with false.
                    if ((int)f2.Result == (int)DialogResult.None || f2.Result == BDialogResult.Cancel)
                    {
                        f2.Close();
                        return false;
                    }
                    else
                    {
                        if (f2.Result == BDialogResult.No)
                        {
                            f2.Close();
                            int g = 0;
                            // Only No offers an extension; any other button returns false.
                            bool ext1 = GblVal.ExtendLicense(ref g);

                            if (ext1)
                            {
                                string strdate_registered = GblVal.IxdeRoReg.RegisteredDate;

                                DateTime dt_registered = DateTime.ParseExact(GblVal.Dycrypt(strdate_registered), "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                DateTime expiryDate = dt_registered.AddDays(Convert.ToDouble(GblVal.IxdeRoReg.TotalDays));
                                GblVal.ExpiryDate = expiryDate.ToString("yyyy-MM-dd");
                                System.Windows.Forms.MessageBox.Show("Licensens giltighetstid har uppdaterats.\nNytt Exp. Datum : " + GblVal.ExpiryDate, GblVal.productcaption + " Förläng licenstid", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                // The run continues only when the extended expiry still lies after
                                // now; an expiry one day ahead gives a positive TotalDays and
                                // true, anything already past falls through to false.
                                System.TimeSpan left30 = expiryDate.Subtract(System.DateTime.Now);
                                if (left30.TotalDays > 0)
                                {
                                    return true;
                                }

                            }
                            return false;
                        }
                        return false;
                    }
                }
                else  // gatherted check3year ==error then check first and second trialcheck
                {
                    // "Error" means today is earlier than the stored last-use or registration
                    // date. The run is marked unregistered and blacklisted, and the Black mark
                    // sends later trial-path runs straight to the blacklist branch.
                    rk.SetValue("Registered", "false");
                    GblVal.IxdeRoReg.Registered = "false";
                    blackList();
                    DialogResult result = DialogResult.No;
                    using (FrmDateInterrupt dateFrom = new FrmDateInterrupt()) // Create your form
                    {
                        result = dateFrom.ShowDialog();
                    }

                    if (result == DialogResult.Yes)
                    {
                        // Yes starts the registration tool from the directory returned by
                        // GetCADInstalledPath; every outcome of this branch returns false.
                        Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe");
                        return false;
                    }
                    else
                        return false;
                }
            }

            else
            {
                //2.trialcheck                
                //blackCheck 
                bool checkBl = blackListCheck();
                GblVal.AppendLog("after check blackListCheck Ln172" + checkBl);
                // No Black mark: trial handling.
                if (!checkBl)
                {
                    // "First" only when no Install value exists yet, that is on the first trial
                    // run for this key.
                    string status = checkfirstDate();
                    //3.first trial
                    if (status == "First")
                    {                       
                        // The status values are written before firstTime stamps the install and
                        // use dates.
                        rk.SetValue("Registered", "false");
                        rk.SetValue("DaysLeft", "30");
                        GblVal.IxdeRoReg.Registered = "false";
                        GblVal.IxdeRoReg.DaysLeft = "30";

                        firstTime();

                        string ah = "Ni har nu en testversion av " + GblVal.productcaption + " och har 30 dagar kvar till innan programmet måste aktiveras. För att aktivera programmet öppna rullgardinsmenyn välj Registrera applikation " + GblVal.productcaption + " och följ instruktionerna. Vill du aktivera det nu";
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("Ni har nu en testversion av " + GblVal.productcaption + " och har 30 dagar kvar till innan programmet måste aktiveras.");
                        sb.AppendLine("Ni kan aktivera denna dialog genom att öppna rullgardinsmenyn välj Registrera applikation " + GblVal.productcaption + ".");
                        sb.AppendLine("Välj ett alternative");
                        frmYesNo1WPF f1 = new frmYesNo1WPF();
                        f1.frmYesNo1(sb.ToString());

                        // Once the reminder has been shown today, the run continues with true and
                        // no dialog.
                        if (Display30DaysAlert())
                            f1.ShowDialog();
                        else
                        {
                            return true;
                        }

                        // Every button result returns true because the trial is still running: Yes
                        // starts the registration tool, Retry opens the dealer web page in
                        // Internet Explorer, and No or any other result just continues.
                        if (f1.Result == BDialogResult.Yes)
                        {
                            f1.Close();
                            Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe");
                            return true;
                        }
                        else if (f1.Result == BDialogResult.No)
                        {
                            f1.Close();
                            return true;
                        }
                        else if (f1.Result == BDialogResult.Retry)
                        {
                            f1.Close();
                            Process.Start("iexplore.exe", "http://www.vendor.example/%C3%A5terf%C3%B6rs%C3%A4ljare-20310372");
                            return true;
                        }
                        else
                        {
                            return true;
                        }                      
                    }

                    else//second trial
                    {
                        // Later trial runs count days since install; this call also rewrites Use
                        // to today.
                        string dayDif = dayDifPutPresent();
                        if (dayDif == "Error")
                        {
                            // On a clock set back, the backdate flag is recorded in the XML config
                            // and the in-memory record, then the same unregister, blacklist and
                            // dialog steps as in the licensed "Error" branch follow.
                            XmlDocument doc = new XmlDocument();
                            doc.Load(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                            var nodes = doc.GetElementsByTagName("add");
                            var node = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "backdate").FirstOrDefault();
                            if (node != null)
                                node.Attributes["value"].Value = "true";
                            doc.Save(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                            if (GblVal.IxdeRoReg != null)
                                GblVal.IxdeRoReg.BackDate = "true";

                            GblVal.AppendLog(dayDif + " status == \"Error\" blackList();" + checkBl);
                            rk.SetValue("Registered", "false");
                            GblVal.IxdeRoReg.Registered = "false";
                            blackList();
                            DialogResult result = DialogResult.No;
                            using (FrmDateInterrupt dateFrom = new FrmDateInterrupt()) // Create your form
                            {
                                result = dateFrom.ShowDialog();
                            }

                            if (result == DialogResult.Yes)
                            {
                                Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe");
                                return false;
                            }
                            else
                                return false;
                        }
                        else if (dayDif == "Expired")
                        {
                            // Trial used up: unregistered and expired are recorded in the
                            // registry, the in-memory record and the XML config before the
                            // purchase dialog is shown.
                            rk.SetValue("Registered", "false");
                            GblVal.IxdeRoReg.Registered = "false";
                            GblVal.IxdeRoReg.Expired = "true";
                            rk.SetValue("Expired", "true");
                            XmlDocument doc = new XmlDocument();
                            doc.Load(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                            var nodes = doc.GetElementsByTagName("add");
                            var node = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
                            if (node != null)
                                node.Attributes["value"].Value = "true";
                            doc.Save(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("30 dagas testperiod är över.");
                            sb.AppendLine("");
                            sb.AppendLine("För att fortsätta  att använda " + GblVal.productcaption + " måste registrering ske.");
                            sb.AppendLine("");
                            sb.AppendLine("Klicka på Köp för att komma i kontakt med en återförsäljare för att köpa en licenskod.");
                            sb.AppendLine("");
                            sb.AppendLine("Har ni en licenskod klicka på knappen Registrera licens och fyll i företagsdata. Registreringsdata är en värdehandling. Denna information bereder licenstagaren att i framtiden uppgradera \"programmet\" till nyare versioner.");
                            sb.AppendLine("");
                            sb.AppendLine("Error code: U100");
                            SecureApp.frmYesNo fyn21 = new SecureApp.frmYesNo(sb.ToString());
                            DialogResult dr2 = fyn21.ShowDialog();
                            
                            if (dr2 == DialogResult.Yes) 
                            { 
                                
                                Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe"); 
                                return false; 
                            }
                            else if (dr2 == DialogResult.No) 
                            { 
                                // No runs the whole check again with the same arguments; while the
                                // trial stays expired and no license validates, this returns here,
                                // and each No adds one more nested call.
                                return  Algorithm(appPassword,pass);
                            }
                            else if(dr2 == DialogResult.Retry)
                            {
                                Process.Start("iexplore.exe", "http://www.vendor.example/%C3%A5terf%C3%B6rs%C3%A4ljare-20310372");
                                return false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {               
                            // Trial still running: the expired flag is cleared in all three stores
                            // and the remaining day count is saved before the same once-a-day
                            // reminder as the first trial run.
                            GblVal.IxdeRoReg.Expired = "false";
                            rk.SetValue("Expired", "false");
                            XmlDocument doc = new XmlDocument();
                            doc.Load(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                            var nodes = doc.GetElementsByTagName("add");
                            var node = nodes.Cast<XmlNode>().Where(n => n.Attributes["key"].Value.ToLower() == "expired").FirstOrDefault();
                            if (node != null)
                                node.Attributes["value"].Value = "false";
                            doc.Save(GblVal.AppPath + "\\\\" + GblVal.eldirektfilename + "LT.config");
                            rk.SetValue("Registered", "false");
                            rk.SetValue("DaysLeft", dayDif);
                            GblVal.IxdeRoReg.Registered = "false";
                            GblVal.IxdeRoReg.DaysLeft = dayDif;

                            string am = "Ni har nu en testversion av " + GblVal.productcaption + " och har " + dayDif + " dagar kvar till innan programmet måste aktiveras. För att aktivera programmet öppna rullgardinsmenyn välj Registrera applikation " + GblVal.productcaption + " och följ instruktionerna. Vill du aktivera det nu"; ;                           
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("Ni har nu en testversion av " + GblVal.productcaption + " och har " + dayDif + " dagar kvar till innan programmet måste aktiveras.");
                            sb.AppendLine("Ni kan aktivera denna dialog genom att öppna rullgardinsmenyn välj Registrera applikation " + GblVal.productcaption + ".");
                            sb.AppendLine("Välj ett alternative");
                            frmYesNo1WPF f1 = new frmYesNo1WPF();
                            f1.frmYesNo1(sb.ToString());

                            if (Display30DaysAlert())
                                f1.ShowDialog();
                            else
                            {
                                return true;
                            }

                            if (f1.Result == BDialogResult.Yes)
                            {
                                f1.Close();
                                Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe");
                                return true;
                            }
                            else if (f1.Result == BDialogResult.No)
                            {
                                f1.Close();
                                return true;
                            }
                            else if (f1.Result == BDialogResult.Retry)
                            {
                                f1.Close();
                                Process.Start("iexplore.exe", "http://www.vendor.example/%C3%A5terf%C3%B6rs%C3%A4ljare-20310372");
                                return true;
                            }
                            else
                            {
                                return true;
                            }

                        }
                    }
                }//3. blacklist
                else
                {
                    // The Black mark is written again and the run is marked unregistered; every
                    // dialog outcome returns false.
                    blackList();
                    GblVal.AppendLog("after check blackListCheck Ln340" + checkBl);
                    rk.SetValue("Registered", "false");
                    GblVal.IxdeRoReg.Registered = "false";
                    DialogResult f = DialogResult.No;
                    StringBuilder sbf = new StringBuilder();
                    sbf.AppendLine("Giltig licens saknas.");
                    sbf.AppendLine("");
                    sbf.AppendLine(GblVal.productcaption + " är installerat på denna dator men saknar giltig licensnyckel.");
                    sbf.AppendLine("");
                    sbf.AppendLine("Vill ni återföra licensnyckel till denna dator? Klicka på knappen JA och genomför registreringen.");
                    sbf.AppendLine("");
                    sbf.AppendLine("Vill ni öppna CAD programmet utan att " + GblVal.productcaption + " är aktivt klicka på knappen NEJ.");
                    sbf.AppendLine("");
                    sbf.AppendLine("Error code: U102");

                    // The explanatory U102 text is shown only when an Exported value exists;
                    // otherwise the dialog opens with its default content.
                    if (exportedCheck())
                    {
                        using (FrmDateInterrupt dateFrom = new FrmDateInterrupt(sbf.ToString())) // Create your form
                        {
                            f = dateFrom.ShowDialog();
                        }
                    }
                    else
                    {
                        using (FrmDateInterrupt dateFrom = new FrmDateInterrupt()) // Create your form
                        {
                            f = dateFrom.ShowDialog();
                        }
                    }
                    if (f == DialogResult.Yes)
                    {
                        Process.Start(GetCADInstalledPath() + "\\IxdeRoRegisterEL.exe");
                        return false;
                    }
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Reads "&lt;eldirektfilename&gt;.in" in the application folder and returns the trimmed
        /// text before the first '$' on its first line. A line "abc$def" gives "abc", and an empty
        /// file gives an empty string. The StreamReader is created outside the try block, so errors
        /// from opening the file propagate to the caller.
        /// </summary>
        public string GetCADInstalledPath()
        {


            using (StreamReader sr = new StreamReader(GblVal.AppPath + "\\" + GblVal.eldirektfilename + ".in"))
            {
                string line;

                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        // Split always returns at least one element, so index 0 exists; a line
                        // with no '$' is returned whole after trimming.
                        string[] arrLine = line.Trim().Split(new char[] { '$' });
                        string pathFunction = arrLine[0];

                        return pathFunction;

                    }
                    catch (Exception exin)
                    {
                        MessageBox.Show("Error : " + exin.Message, GblVal.productname, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return string.Empty;
                    }
                }
            }
            return string.Empty;
        }

    }
}
