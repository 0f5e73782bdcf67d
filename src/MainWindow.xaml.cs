/*
 * Runs a staged wizard window that gathers installer logs and recent Windows Application and
 * System events into a staging folder under CommonApplicationData, zips it, AES-encrypts the zip
 * and uploads it to an Azure blob whose address arrives encrypted on the command line. The pages
 * MainPage, CheckPage, UploadPage and FinishPage are switched by toggling their Visibility: the
 * upload button leads to an age check, and the agree button leads to the upload. Upload runs on a
 * worker task and touches the UI only through the dispatcher, and the shared m_cts token source
 * and the m_isUserCancel flag let the cancel button stop it between steps or during the transfer.
 * Web lookups of the user's country choose the age limit and the endpoint for posting the
 * agreement record. A run ends either in Application.Shutdown with a result code or on the finish
 * page with a success or failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Windows;
using System.IO;
using System.Diagnostics.Eventing.Reader;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Security.Cryptography;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Microsoft.Win32;
using System.IO.Compression;
using System.Text.Json;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using System.Text.Encodings.Web;
using System.Globalization;
using System.Net.Sockets;

namespace ErrorReporter
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set only by UploadCancelButton_Click, and never reset. Upload reads it after each step,
        /// so a cancel takes effect at the next check rather than in the middle of zipping or
        /// encrypting.
        /// </summary>
        bool m_isUserCancel = false;

        /// <summary>
        /// Appends one line, holding the current time, the process id and the message, to a text
        /// log in a diagnosis folder under CommonApplicationData, and creates the folder first if
        /// needed. It is static and catches every exception, so both the worker task and UI
        /// handlers can call it without a failed write reaching them.
        /// </summary>
        public static void ShowLog(string message)
        {
            try
            {
                string diagnosisLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIVERIA\\ARMOURY CRATE Diagnosis\\");
                if (!Directory.Exists(diagnosisLog))
                {
                    Directory.CreateDirectory(diagnosisLog);
                }
                // The second argument opens the file in append mode, and the using block closes it
                // after each line, so no handle stays open between messages.
                using (StreamWriter writer = new StreamWriter(Path.Combine(diagnosisLog, "ArmouryCrate.ErrorReporter.txt"), true))
                {
                    writer.WriteLine("[" + DateTime.Now.ToString() + " " + Process.GetCurrentProcess().Id + "] " + message);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The four ID fields are compared with the first command-line argument in UploadFile, and
        /// each one selects the matching key blob declared below.
        /// </summary>
        string m_InstallerID = "{57FE27EE-1AB5-4C3D-B2E1-A8BEE315D1E3}";
        string m_RLSID = "{DC5A004E-98CF-4731-AB7F-30F4A1879010}";
        string m_ACSetupID = "{800400DA-EB94-4DC7-84C7-303BED0DFE7F}";
        string m_BRIVERIAUpdateID = "{478D5E90-A065-40A8-93C0-CD91A1579ECF}";
        /// <summary>
        /// Each key field is a hex string that StringToByteArray turns into bytes and ImportCspBlob
        /// loads into an RSACryptoServiceProvider. Only the field picked by the caller ID is used.
        /// </summary>
        string m_InstallerPrivateKey = "0702000000A40000525341320004000001000100B553A80815EB5BDE43CD0FFD4244CD8CD368F7A5C45E31D2CBF0C6F5C931ECB359899D445AEC3BE90EEB82E1B2D4BD47FA0D11DA92ED2D6D015F53A7FEBC9A968F72F4F92359F8E4E17693EBD79ABDFAC898B66829A306CBB08D6077B88CD2A00106FEB98EB0141A3208BBC0E0351B12C5E676CAF9449A5E53ABC7571187428A8ED7A8530F560C8FCF8BB6618EB5BDC94D418AA90D4C9DFCA80D726EB4BB7634748BE0F77F92841DB1A64CBFEA2E8D627F6E5A4098B0F6E6D0B713AD46A472CFC251B260FB8F493762037FEA66F4ACF2E769F48E435C6AF56EB3CCA6CC583AEC4A56E1367A2E20C63DA21070272F768F9E2901BB9751454F3B72D30D911CB2C6198A2514B917A56E1F56CF3F39EDF7D548FA7513D6057DD9EDD5C120FCCC98D05614D955CC6B15EB58D4CE369DF52AEE347B0774657426365CBF7B3C5E6EEA599D47A1AF9691EF8BE6068B505DEED4E1E92A2D2A4C14EBF6DB2895E38D3470B5091ECE1413761C2057FD7095951E2B2AB3CFB30CBA594D4F77D0EFD666A01424545ADCF69ECFF82B80DA15F2C31095E393C79DF97F0976793DA8FA040BEACCAA4927E663D4AD4A5C10BFD8E7EC5A355EBE5882D468A307FA9B2F083816606573E538BD69D9E0610BA8FE0EEE5FE60F86C876284B626EE02F18ECB5E0258B179B8511E3F5F44182B38A9C8CF645B8CED35112B836D87959CB0C97B043E1460ED4F932D563FE5D5727465436CBBE309E63C532F63E08B63F10B3FA715F4DE16FAFC2DE5CCFB5D5F4F8BD74E4E8B89FDB7CD8E4BFFABE8904EF5DE3E2C6AC6E9E8D";
        string m_RLSPrivateKey = "0702000000A400005253413200040000010001005D376DC32D52AEED157B6EB680AC1EBC92E812F29E2B3163AB3EC22FEE1E51B3DA4AB7139F3ACF5348403A67913A7B0131DC513212AD9B4E7D97616FA505CD543D4CA5D4BC9E9FDDF6F89280F09728CD95E3F7E5C94210069CE8A49C213D1A0DE8A9B3A04E08342C55B08A9DE13CE0BC5D9472EC380BD958F922D409A0AB752A9F18F66B57AC5029C4FFEE1DDBAE08246AD4E74C2F79DD7087E85E8C6CE53157AB261770CA0CF921892CAA45481EA0C6CF12A86D6AE9BCF6A91B2DE824414B7C508B580218F2FB79E9B5CB87ACD379D14635C469CC02FB4487C79EA3356F7BE792AA7295BDE189C94210560BE08CE085D63A2036F4ADF5D2F07D074C4568EBF89C5369EE49EEE2AEC831DC98FB21040D23EBD46F529CF44C6757574B494EA424559328FD3213BC3069827F9974ED980BC81BF7D96ECF7CE7EF5DFDFDA3221591CCE4BC52DB390CA4C5611F45E39FBA9AD89788DBCBA92A920F6EB1072104AAB04746439C8E9BBF9E0505F5FDEE703B49BA6BE17187D04C6907A9A417EDCEF6CF78A475873B8989B79230F75CDD169D3A97B99844B24C5DE77473369011BDADB37C21054998BCF0007C1306E7BB27C1E54ED3468A31E27A7F44C0B82D3C161072FDE1F65C9FFB80F0C469A923658A076AC6FDF17C70D96E2243A5C1E3E9970E1CA4E902B01FE2A43D2700EF997813E4DA5C95F13121ED41D74F5A176AA9FCB4542C0F9C3940804846818C8B57395B9D241C635ACF5547AE2A268BABF3618FFC351ACD4B8348C2C7C64BFE3F9FDCFD0D5D27327E3F119F9A188DBE2061A2B7F1AF";
        string m_ACSetupPrivateKey = "0702000000A400005253413200040000010001002354CC3F0757134CD6779672E88CB2080AC1DE70CA6D2C1B03588F37A839A58A5277099F796072FB983D839E1968C4598645DF93AE7478D3CCB135157ADA06505D54916A5C68B93EA58F7E3E4BDFF60C8583C031CC5C6FE3F79E032D13CAD710EEEB514D48992390B1DF1E6F82002529D264161E488161F6F7BB0018E10307F93BBCCDCC187074CFF3D0D6ABE26ADBFAD165E0B04B2FC25E8A96B5A75FC5CE48F4283DBA24AF6BA35E812EC8384A5A890F97C7B6DAC2CFFF405807F2F0283F6154A3FD3BE9B4165FC2D3BB0930E94B310381F6FD1B48DC2E65D9A8C44902CA8E7DB7167EB6BA65AEFB3CD4C463891D9A2A9EBDE009A7EFBF52D329062650220867A00E28B8212137E7909ABDEF2C07DBB0BCDB6E230C17964F6BB036F6EF165AB42E46B7F7CED71369AC338D50B90541B238BE791FE4F19BBB049E811DA1619B3CB418DC2E336017FC2F91FF7235924B8B485DC53F243382DE0096633C4CF167BC8C60E079A6DFDCC76978D1C59B96748A6296E4E277137B2FFB34FB9FBFA57C4BFEDC71756D6149D09534976E6CD140AFDB4144A471E2A35E6B654684C283825D09C08CE099A8552746E91D4D15B7752AC1A8DC191A84F81B2870D0E0DC115A7137FD2AA74CC1E2AC1D2EF6270B4D84988A8C243C3F4235942E381994DB714A043848844761F7388CCEA03A47621D76290C9C01D606D61985C19094123A9E28A2D575929CF45680948577992334BBB358B270844975CCFB062C81E468E2F2BA21AAD8B9FA90A8B82C29C103D0440D8CB4AE0B0D22BCBD91E3BF58EE02220040";
        string m_BRIVERIAUpdatePrivateKey = "0702000000A4000052534132000400000100010081B5506DFA53103E6E1C87F315B08458A6C448CB1B1B1CE4B810A2D490F34181248EEBB7E0204DB6421AA5975C8AEECA872D01C6AB391C1AF2C2A231F72EF226A982B95D6EF88167AADCFF8E96CC04C6F82CF813CA7F7A78471FF442B1ED6658AB7A97F01179D0EF5930B20CF2EB33AD23538D56B4F02B895FC3AB578B400A6A618DA6544E5E80D02E47D9A63FCDEED552B396AFE1E98A1ACFFC44805F2AE369732B73BB0743372043D723CE92472E1E6B1690E86FB34A9E46BF0197D149E28EF2B3BAD8E75DF8E2B33ABDDBF56EC02ACCAFC8D28410F96F8FCE1B295F66CEBA92053373B8EB197A899295F62A4445D80B6C85B78C5CDA325EED02003B50E05A7EAB1F957B32785AED7AF73E0723507B15B68806F256BEF40E3126A35BDA2F58E0449B3FBB4A3FA4848023C3131BE175198CC0ED503231B6DC6CB579D5F7B425919AF4B80FFC43D2DD9EB32468886564910E9EAB079643D155475A5E9B284E808E3D7A654EB004B3A83C50BF105D5486FF7A669C985881B30262354CF6B311A974D1B1BC9FE6F594183C43509CAA11DC31077EAD8198CA72B10B002F975A159FE0B7323C352482E022D2116DC09A0B33560A3EF7D6686B4AD3F0F21AA06BDB11C39AE283F9653BC97876A29FAA3D438E695DB13FAFB274E1422CFAC23424306F44D16D53043BF17BC5ECEA5B8FE52E8EC15D85F7C64FFDFB9223B6DC93B9D082F423910555F9DE81B4D2CD04ED3714E3C1274AEBCEA76F4D6D4C308AEA8F395C170A786313B698F69A788F17F80AA7ADA49160ACFEDCA158748D67208854C187";

        string m_applicationQueryString = "<QueryList>" +
                  "<Query Id=\"0\" Path=\"Application\">" +
                  "<Select Path=\"Application\">*[System[TimeCreated[timediff(@SystemTime)&lt;=1209600000]]]</Select>" +
                  "</Query>" +
                  "</QueryList>";
        /// <summary>
        /// Same fourteen-day filter as m_applicationQueryString, applied to the System log.
        /// </summary>
        string m_systemQueryString = "<QueryList>" +
                  "<Query Id=\"0\" Path=\"System\">" +
                  "<Select Path=\"System\">*[System[TimeCreated[timediff(@SystemTime)&lt;=1209600000]]]</Select>" +
                  "</Query>" +
                  "</QueryList>";
        /// <summary>
        /// Shared between the UI thread, which cancels it in UploadCancelButton_Click, and the
        /// worker, which passes its token to the blob upload in UploadFile. It is disposed in
        /// OnClosed.
        /// </summary>
        private CancellationTokenSource m_cts = new CancellationTokenSource();

        /// <summary>
        /// LoadLanguage runs after InitializeComponent so that the merged string dictionary is in
        /// place before any handler calls FindResource or reads Resources.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            LoadLanguage();
        }

        #region Click
        /// <summary>
        /// Ends the process at once, passing ERROR_CANCELLED to Shutdown as the exit code so that
        /// the caller can tell the user declined.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ShowLog("CancelButton_Click");
            Application.Current.Shutdown((int)Native.ResultCode.ERROR_CANCELLED);
        }

        /// <summary>
        /// Fetches the age limit before showing CheckPage. A nonzero limit is put between two
        /// localized fragments, so a limit of 20 shows AgeText1 + "20" + AgeText2, and AgreeButton
        /// is then enabled only by ticking AgeCheckBox. A zero limit hides the checkbox and enables
        /// AgreeButton directly. GetAgeLimit returns 20 when its lookups fail, so only a successful
        /// lookup can remove the check.
        /// </summary>
        private async void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            ShowLog("UploadButton_Click");
            int ageLimit = await GetAgeLimit();
            if (ageLimit != 0)
            {
                string ageLimitString = ageLimit.ToString();
                string ageText1 = this.FindResource("AgeText1") as string;
                string ageText2 = this.FindResource("AgeText2") as string;
                ageTextBlock.Text = ageText1 + ageLimitString + ageText2;
            }
            else
            {
                AgeCheckBox.Visibility = Visibility.Hidden;
                AgreeButton.IsEnabled = true;
            }
            MainPage.Visibility = Visibility.Hidden;
            CheckPage.Visibility = Visibility.Visible;
            UploadPage.Visibility = Visibility.Hidden;
            FinishPage.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The flag is set before Cancel so that Upload's later checks see the cancel even when no
        /// upload is in progress yet. Cancel also runs the callback that UploadFile registered on
        /// the token.
        /// </summary>
        private void UploadCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_isUserCancel = true;
                m_cts.Cancel();
            }
            catch (AggregateException aggEx)
            {
                // Cancel gathers exceptions thrown by registered callbacks into one
                // AggregateException, and each inner exception's type is logged here.
                foreach (Exception exceptionToHandle in aggEx.InnerExceptions)
                {
                    ShowLog("Exception: " + exceptionToHandle.GetType().Name);
                }
            }
        }

        /// <summary>
        /// Disposes the token source that Upload and UploadFile rely on, once the window has
        /// closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            m_cts.Dispose();
            base.OnClosed(e);
        }
        #endregion
        #region Api
        /// <summary>
        /// Called as an async void from a thread-pool task in AgreeButton_Click, so every UI change
        /// and every Shutdown call goes through the dispatcher. The order is: prepare the staging
        /// folder, copy the install logs, export event logs, zip, encrypt, upload with retry, then
        /// clean up. Each failure path deletes whatever earlier steps created before ending the
        /// run.
        /// </summary>
        private async void Upload()
        {
            ShowLog("Upload");
            String folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string installLogPath = Path.Combine(folderPath, "BRIVERIA\\ARMOURY CRATE Diagnosis\\Install");
            string logPath = Path.Combine(folderPath, "BRIVERIA\\ARMOURY CRATE Diagnosis\\ErrorReport");
            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
            }
            catch (Exception e)
            {
                ShowLog("CreateDirectory: " + e.Message);
            }
            // First cancel check, made before any copying, so only the newly created empty staging
            // folder has to be removed.
            if (m_isUserCancel)
            {
                DeleteFolder(logPath);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Application.Current.Shutdown((int)Native.ResultCode.ERROR_CANCELLED);
                });
                return;
            }
            try
            {
                // CopyDirectory throws DirectoryNotFoundException when there is no Install folder.
                // That error is only logged, so the report goes on with the event logs alone.
                CopyDirectory(installLogPath, logPath, true);
            }
            catch (Exception e)
            {
                ShowLog("CopyDirectory error: " + e.Message);
            }
            try
            {
                CollectWindowEventLog(logPath);
            }
            catch (Exception e)
            {
                ShowLog("CollectWindowEventLog error: " + e.Message);
            }
            // Second cancel check, after the copy and event export, which are the steps that may
            // take some time.
            if (m_isUserCancel)
            {
                DeleteFolder(logPath);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Application.Current.Shutdown((int)Native.ResultCode.ERROR_CANCELLED);
                });
                return;
            }

            // Writes the full staged file tree to the diagnostic log so that the uploaded content
            // can be matched later.
            PrintFiles(logPath);

            int result;
            
            // The 14-digit timestamp, from year down to second, gives the .zip and .loge files a
            // shared base name.
            String zipName = "ErrorReportLog_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            string zipFilePath = Path.Combine(folderPath, "BRIVERIA\\ARMOURY CRATE Diagnosis\\" + zipName + ".zip");
            // PackageLog returns an exception HResult on failure. A cancel that arrives during
            // zipping is also caught here, even when zipping succeeded, and the exit code is then
            // replaced with ERROR_CANCELLED.
            result = PackageLog(logPath, zipFilePath);
            if (result != (int)Native.ResultCode.ERROR_SUCCESS || m_isUserCancel)
            {
                ShowLog("PackageLog error: " + result);
                DeleteFolder(logPath);
                if (m_isUserCancel)
                {
                    result = (int)Native.ResultCode.ERROR_CANCELLED;
                }
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Application.Current.Shutdown(result);
                });
                return;
            }
            // The encrypted copy sits beside the zip with the .loge extension, and only this file
            // is uploaded.
            string logeFilePath = Path.Combine(folderPath, "BRIVERIA\\ARMOURY CRATE Diagnosis\\" + zipName + ".loge");
            result = EncryptLog(zipFilePath, logeFilePath);
            // Unlike the packaging failure, this path has a zip to delete as well as the staging
            // folder.
            if (result != (int)Native.ResultCode.ERROR_SUCCESS || m_isUserCancel)
            {
                ShowLog("EncryptLog error: " + result);
                DeleteFile(zipFilePath);
                DeleteFolder(logPath);
                if (m_isUserCancel)
                {
                    result = (int)Native.ResultCode.ERROR_CANCELLED;
                }
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Application.Current.Shutdown(result);
                });
                return;
            }

            // The loop makes at most two upload attempts. The first failure raises retryCount to 1
            // and tries again, and a second failure raises it to 2, which ends the loop. A success
            // ends it at once.
            int retryCount = 0;
            do
            {
                result = await UploadFile(logeFilePath);
                if (result != (int)Native.ResultCode.ERROR_SUCCESS)
                {
                    ShowLog("UploadFile error: " + result);
                    // The code treats this HResult as a cancelled transfer, maps it to
                    // ERROR_CANCELLED and stops retrying, so the run shuts down instead of showing
                    // the finish page.
                    if (result == -2146233029)
                    {
                        result = (int)Native.ResultCode.ERROR_CANCELLED;
                        ShowLog("Set UploadFile error: " + result);
                        break;
                    }
                    else if (result == -1)
                    {
                        // UploadFile returns -1 when fewer than five command-line arguments were
                        // passed. A retry cannot change that, so the loop stops.
                        break;
                    }
                    ++retryCount;
                }
            } while (result != (int)Native.ResultCode.ERROR_SUCCESS && retryCount < 2);

            // Cleanup runs after the loop whatever the result, so no zip, encrypted file or
            // staging folder is left on disk.
            DeleteFile(zipFilePath);
            DeleteFile(logeFilePath);
            DeleteFolder(logPath);
            // A cancelled run exits with ERROR_CANCELLED. Any other result puts the localized
            // success or failure text on FinishPage and shows that page.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (result == (int)Native.ResultCode.ERROR_CANCELLED)
                {
                    Application.Current.Shutdown(result);
                }
                else if (result == (int)Native.ResultCode.ERROR_SUCCESS)
                {
                    FinishMessage.Text = this.Resources["FinishPageCompleteText"] as string;
                }
                else
                {
                    FinishMessage.Text = this.Resources["FinishPageFailText"] as string;
                }
                MainPage.Visibility = Visibility.Hidden;
                CheckPage.Visibility = Visibility.Hidden;
                UploadPage.Visibility = Visibility.Hidden;
                FinishPage.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Zips the whole staging folder into one archive. It returns ERROR_SUCCESS, or the HResult
        /// of the exception ZipFile.CreateFromDirectory throws, for example when the source folder
        /// is missing or the target file already exists.
        /// </summary>
        private int PackageLog(string logPath, string zipFilePath)
        {
            int result = (int)Native.ResultCode.ERROR_SUCCESS;
            ShowLog("PackageLog logPath: " + logPath);
            ShowLog("PackageLog zipFilePath: " + zipFilePath);
            try
            {
                ZipFile.CreateFromDirectory(logPath, zipFilePath);
            }
            catch (Exception e)
            {
                ShowLog("PackageLog ex: " + e.Message);
                result = e.HResult;
            }
            return result;
        }

        /// <summary>
        /// Encrypts the zip file by file with AES using a fixed Base64 key and IV. Aes.Create uses
        /// CBC mode with PKCS7 padding by default. The return value follows the same convention as
        /// PackageLog.
        /// </summary>
        private int EncryptLog(string zipFilePath, string logeFilePath)
        {
            int result = (int)Native.ResultCode.ERROR_SUCCESS;
            ShowLog("EncryptLog zipFilePath: " + zipFilePath);
            ShowLog("EncryptLog logeFilePath: " + logeFilePath);
            string keyString = "4zyCA4ec6bWgvGXNhzGj9g==";
            string ivString = "Nv1yBb0bMu2RAAk8w7Nftg==";
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.KeySize = 128;
                    aes.Key = Convert.FromBase64String(keyString);
                    aes.IV = Convert.FromBase64String(ivString);
                    // The transform is built from the Key and IV just assigned, so the KeySize set
                    // above must match the decoded key length or the Key assignment throws.
                    ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                    using (FileStream plainLog = File.Open(zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (FileStream encryptedLog = File.Open(logeFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            // The CryptoStream is disposed before the output FileStream, and that
                            // is what writes the final padded block. If the order were reversed,
                            // the .loge file would be cut short.
                            using (CryptoStream cryptoStream = new CryptoStream(encryptedLog, encryptor, CryptoStreamMode.Write))
                            {
                                plainLog.CopyTo(cryptoStream);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ShowLog("EncryptLog ex: " + e.Message);
                result = e.HResult;
            }
            return result;
        }

        /// <summary>
        /// Reads the upload target from the command line: arguments[1] is a caller ID, arguments[2]
        /// a hex RSA-encrypted AES key, arguments[3] a hex IV and arguments[4] a hex AES-encrypted
        /// blob URL. The caller ID picks the private key blob, the key decrypts the AES key, and
        /// that AES key decrypts the URL, which the Azure BlobClient then uploads to. It returns
        /// ERROR_SUCCESS, -1 when arguments are missing, or an exception HResult.
        /// </summary>
        private async Task<int> UploadFile(string logFilePath)
        {
            int result = (int)Native.ResultCode.ERROR_SUCCESS;
            ShowLog("UploadFile");
            try
            {
                string[] arguments = Environment.GetCommandLineArgs();
                if (arguments.Length >= 5)
                {
                    string blobUrl = "";
                    // The default assignment is overwritten by every recognised ID. An unknown ID
                    // never reaches decryption, because the else branch below returns first.
                    string privateKey = m_ACSetupPrivateKey;
                    if (arguments[1] == m_InstallerID)
                    {
                        ShowLog("Installer");
                        privateKey = m_InstallerPrivateKey;
                    }
                    else if (arguments[1] == m_RLSID)
                    {
                        ShowLog("RLS");
                        privateKey = m_RLSPrivateKey;
                    }
                    else if (arguments[1] == m_ACSetupID)
                    {
                        ShowLog("ACSetup");
                        privateKey = m_ACSetupPrivateKey;
                    }
                    else if (arguments[1] == m_BRIVERIAUpdateID)
                    {
                        ShowLog("BRIVERIAUpdate");
                        privateKey = m_BRIVERIAUpdatePrivateKey;
                    }
                    else
                    {
                        ShowLog("ERROR_INVALID_PARAMETER");
                        // An unrecognised caller ID shuts the application down with
                        // ERROR_INVALID_PARAMETER through the dispatcher, because this method runs
                        // off the UI thread.
                        this.Dispatcher.Invoke(() => Application.Current.Shutdown((int)Native.ResultCode.ERROR_INVALID_PARAMETER));
                        return (int)Native.ResultCode.ERROR_INVALID_PARAMETER;
                    }

                    byte[] aesKey;
                    byte[] aesIV;
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        try
                        {
                            rsa.ImportCspBlob(StringToByteArray(privateKey));
                            // The false argument chooses PKCS#1 v1.5 padding rather than OAEP, so
                            // the caller must have encrypted the key that way.
                            aesKey = rsa.Decrypt(StringToByteArray(arguments[2]), false);
                            aesIV = StringToByteArray(arguments[3]);

                            using (Aes aes = Aes.Create())
                            {
                                // The AES defaults of CBC and PKCS7 must match how the caller
                                // encrypted arguments[4]. All of the decrypted text is read as the
                                // URL.
                                ICryptoTransform decryptor = aes.CreateDecryptor(aesKey, aesIV);
                                using (MemoryStream msDecrypt = new MemoryStream(StringToByteArray(arguments[4])))
                                {
                                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                                    {
                                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                                        {
                                            blobUrl = srDecrypt.ReadToEnd();
                                        }
                                    }
                                }
                            }
                        }
                        catch (CryptographicException e)
                        {
                            // Only decryption errors return here. Malformed hex in the arguments,
                            // and any other exception, fall through to the outer catch.
                            ShowLog("UploadFile Decrypt ex: " + e.Message);
                            return e.HResult;
                        }
                    }

                    // Only the part before '?' is logged, which keeps the URL's query string out
                    // of the log file.
                    ShowLog("blobUrl: " + blobUrl.Split('?')[0]);
                    // An empty decrypted URL skips the transfer, and the method then returns
                    // ERROR_SUCCESS as set at its start.
                    if (!string.IsNullOrEmpty(blobUrl))
                    {
                        BlobClient blobClient = new BlobClient(new Uri(blobUrl));
                        // ProgressChanged reports a running byte count, which
                        // UploadProgressChanged copies into the progress bar.
                        var progressHandler = new BlobUploadProgressChange(blobClient);
                        progressHandler.ProgressChanged += UploadProgressChanged;
                        var uploadOptions = new BlobUploadOptions
                        {
                            ProgressHandler = progressHandler
                        };
                        // Setting Maximum to the file's size in bytes lets the uploaded byte count
                        // be used directly as Value, so the bar is full when the transfer is done.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            UploadProgressBar.Minimum = 0;
                            UploadProgressBar.Maximum = new FileInfo(logFilePath).Length;
                        });
                        CancellationToken ct = m_cts.Token;
                        // The callback runs when UploadCancelButton_Click cancels m_cts, which
                        // logs the moment the user cancelled.
                        ct.Register(() => ShowLog("User Cancel"));
                        ShowLog("Uploading to Blob storage as blob:" + blobClient.Uri?.GetLeftPart(UriPartial.Path));
                        // When the token is cancelled, UploadAsync throws. The outer catch then
                        // returns that exception's HResult, which Upload checks for the
                        // cancellation value.
                        await blobClient.UploadAsync(logFilePath, uploadOptions, ct);
                        ShowLog("Upload sucess");
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                ShowLog("UploadFile ex: " + e.Message);
                result = e.HResult;
            }
            return result;
        }

        /// <summary>
        /// Removes the folder and everything under it. Failures, such as a folder that no longer
        /// exists, are only logged, so cleanup paths never throw.
        /// </summary>
        private void DeleteFolder(string folderPath)
        {
            ShowLog("DeleteFolder filePath: " + folderPath);
            try
            {
                Directory.Delete(folderPath, true);
            }
            catch (Exception e)
            {
                ShowLog("DeleteFolder ex: " + e.Message);
            }
        }

        /// <summary>
        /// Deletes one file and logs any failure instead of throwing. File.Delete does not throw
        /// when the file is already gone.
        /// </summary>
        private void DeleteFile(string filePath)
        {
            ShowLog("DeleteFile filePath: " + filePath);
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                ShowLog("DeleteFile ex: " + e.Message);
            }
        }

        /// <summary>
        /// Logs every path depth-first: the files of a folder come first, then each subfolder in
        /// turn. An exception at one level is logged and stops the listing below that level only.
        /// </summary>
        private void PrintFiles(string logPath)
        {
            ShowLog("PrintFiles logPath: " + logPath);
            try
            {
                string[] files = Directory.GetFiles(logPath);
                foreach (string file in files)
                {
                    ShowLog(file);
                }
                string[] directories = Directory.GetDirectories(logPath);
                foreach (string directory in directories)
                {
                    PrintFiles(directory);
                }
            }
            catch (Exception e)
            {
                ShowLog("PrintFiles ex: " + e.Message);
            }
        }

        /// <summary>
        /// 复制文件夹及文件
        /// </summary>
        /// <param name="sourceDir">原文件夹</param>
        /// <param name="destinationDir">目标文件夹</param>
        /// <param name="recursive">是否递归复制</param>
        private static void CopyDirectory(string sourceDir, string destinationDir, bool recursive)
        {
            // Get information about the source directory
            var dir = new DirectoryInfo(sourceDir);

            // Check if the source directory exists
            if (!dir.Exists)
                throw new DirectoryNotFoundException($"Source directory not found: {dir.FullName}");

            // Cache directories before we start copying
            DirectoryInfo[] dirs = dir.GetDirectories();

            // Create the destination directory
            Directory.CreateDirectory(destinationDir);

            // Get the files in the source directory and copy to the destination directory
            foreach (FileInfo file in dir.GetFiles())
            {
                // The target name keeps the source file name inside the matching destination
                // folder.
                string targetFilePath = System.IO.Path.Combine(destinationDir, file.Name);
                try
                {
                    // CopyTo without the overwrite flag throws when the target already exists. The
                    // catch then skips just that file, so one locked or duplicate file does not
                    // stop the copy.
                    file.CopyTo(targetFilePath);
                }
                catch (Exception)
                {
                    continue;
                }
            }

            // If recursive and copying subdirectories, recursively call this method
            if (recursive)
            {
                // This walks the subfolders read before the destination was created, so a
                // destination placed inside the source is not copied into itself.
                foreach (DirectoryInfo subDir in dirs)
                {
                    string newDestinationDir = System.IO.Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true);
                }
            }
        }

        /// <summary>
        /// Exports the filtered Application and System logs as .evtx files in a WindowsEventLog
        /// subfolder of the staging folder. ExportLogAndMessages also stores display text for
        /// CurrentCulture so the files can be read on another machine.
        /// </summary>
        private void CollectWindowEventLog(string rootLogFolder)
        {
            ShowLog("CollectWindowEventLog rootLogFolder: " + rootLogFolder);
            try
            {
                string tmpFolderPath = Path.Combine(rootLogFolder, "WindowsEventLog");
                if (!System.IO.Directory.Exists(tmpFolderPath))
                {
                    System.IO.Directory.CreateDirectory(tmpFolderPath);
                }

                // Each export has its own try block, so a failure in one log still lets the other
                // one export.
                EventLogSession logSession = new EventLogSession();
                try
                {
                    // The false argument tells the export to fail on query errors instead of
                    // tolerating them. Such a failure is caught just below.
                    logSession.ExportLogAndMessages("Application", PathType.LogName, m_applicationQueryString, Path.Combine(tmpFolderPath, "Application.evtx"), false, CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    MainWindow.ShowLog(ex.Message);
                }
                try
                {
                    logSession.ExportLogAndMessages("System", PathType.LogName, m_systemQueryString, Path.Combine(tmpFolderPath, "System.evtx"), false, CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    MainWindow.ShowLog(ex.Message);
                }
            }
            catch (Exception ex)
            {
                ShowLog(ex.Message);
            }
            ShowLog("CollectWindowEventLog end ");
        }

        /// <summary>
        /// Raised on the upload's worker context with the running total of bytes sent. The progress
        /// bar starts out indeterminate and turns determinate at the first report.
        /// </summary>
        void UploadProgressChanged(object sender, long bytesUploaded)
        {
            ShowLog(string.Format("Progress: {0}", bytesUploaded));
            Application.Current.Dispatcher.Invoke(() =>
            {
                UploadProgressBar.IsIndeterminate = false;
                UploadProgressBar.Value = bytesUploaded;
            });
        }

        // Turn a hex String into a byte[]
        public static byte[] StringToByteArray(string hex)
        {
            // Parses two hex characters per output byte, starting at each even index. "0A1F" gives
            // indexes 0 and 2 and so the bytes 0x0A and 0x1F. An odd-length string throws, because
            // the last Substring runs past the end.
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
        #endregion

        #region AgeCheck
        /// <summary>
        /// Posts the agreement record without awaiting it, so it runs alongside the upload. The
        /// window switches to UploadPage before Upload starts on the thread pool, and that task
        /// completes once Upload reaches its first await.
        /// </summary>
        private void AgreeButton_Click(object sender, RoutedEventArgs e)
        {
            PPAgreementUpload();
            MainPage.Visibility = Visibility.Hidden;
            CheckPage.Visibility = Visibility.Hidden;
            UploadPage.Visibility = Visibility.Visible;
            FinishPage.Visibility = Visibility.Hidden;
            Task newTask = new Task(() => Upload());
            newTask.Start();
        }

        /// <summary>
        /// Loads Lang\&lt;culture&gt;.xaml for the current culture and falls back to en-US when
        /// that fails or does not yield a ResourceDictionary. If neither loads, nothing is merged
        /// and lookups of the localized strings return null.
        /// </summary>
        private void LoadLanguage()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            ResourceDictionary resource = null;
            try
            {
                resource = Application.LoadComponent(new Uri("Lang\\" + culture.Name + ".xaml ", UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {
            }
            if (resource == null)
            {
                try
                {
                    resource = Application.LoadComponent(new Uri("Lang\\en-US.xaml ", UriKind.Relative)) as ResourceDictionary;
                }
                catch
                {
                }
            }
            if (resource != null)
            {
                this.Resources.MergedDictionaries.Add(resource);
            }
        }

        /// <summary>
        /// Picks the China endpoint when the country lookup says so. It then encrypts the agreement
        /// JSON with an AES key derived from a fresh GUID, encrypts the GUID text with an RSA
        /// public key, and posts both as Base64. The response is not inspected, and any failure is
        /// only logged.
        /// </summary>
        private async void PPAgreementUpload()
        {
            string serverUrl = "https://agreement.example:8020/api/PostPPAgreement";
            if (await GetIsChinaAsync())
            {
                serverUrl = "https://agreement-cn.example:8020/api/PostPPAgreement";
            }
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    string sourceAccount = "<PP_USER>:<PP_PASSWORD>";
                    // Basic authentication sends the user:password pair as ISO-8859-1 bytes
                    // encoded in Base64.
                    string basic = Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(sourceAccount));
                    client.DefaultRequestHeaders.Add("Authorization", "Basic " + basic);
                    PPAgreementClass postData = new PPAgreementClass(IsErrorReportTest());
                    var jsonSerializerOptions = new JsonSerializerOptions();
                    // Relaxed escaping leaves non-ASCII and HTML-sensitive characters unescaped in
                    // the serialized JSON.
                    jsonSerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
                    string postContent = System.Text.Json.JsonSerializer.Serialize(postData, jsonSerializerOptions);
                    Guid guid = Guid.NewGuid();
                    byte[] aesKey = new byte[32];
                    byte[] aesIV = new byte[16];
                    // The GUID's 36-character text is the only secret. GenerateKeyIV turns its
                    // first 16 UTF-8 bytes into the IV and the 32-byte key, so the receiver can
                    // rebuild both from the GUID alone.
                    GenerateKeyIV(Encoding.UTF8.GetBytes(guid.ToString()), aesKey, aesIV);
                    byte[] cipherContent = EncryptStringToBytes_Aes(postContent, aesKey, aesIV);
                    string parameters = "13c6iooy0SRE6xnltb7HfkEnoY+kHnunzAPIGxayIwIs0f5QIKF04DsX8DPBhcnBD78RQmw0zk3UHHu3tJMC5WHPR5VtCIacthJ+2t7xN+gUPytovVpv1d72tf/0t0swYMcRO3EW01VEIj+pMmwFFYdNfkbEAKj7q5Ep6rvO3qU=";
                    // The XML form holds the Base64 modulus and the exponent AQAB, and
                    // FromXmlString loads only a public key from it.
                    string publicKey = "<RSAKeyValue><Modulus>" + parameters + "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(publicKey);
                        // The true argument selects OAEP padding. The GUID text, not the derived
                        // AES key, is what gets encrypted.
                        byte[] cipherAesKey = rsa.Encrypt(Encoding.UTF8.GetBytes(guid.ToString()), true);
                        StringContent content = new StringContent(System.Text.Json.JsonSerializer.Serialize(new PPAgreementPostClass(Convert.ToBase64String(cipherContent), Convert.ToBase64String(cipherAesKey)), jsonSerializerOptions), Encoding.UTF8, "application/json");
                        await client.PostAsync(serverUrl, content);
                    }
                }
                catch (Exception e)
                {
                    ShowLog("Error:" + e.Message);
                }
            }
        }

        /// <summary>
        /// Encrypts a UTF-8 string with AES in the default CBC and PKCS7 modes and returns the
        /// ciphertext. An empty or null input, key or IV throws ArgumentNullException before any
        /// cryptographic work.
        /// </summary>
        private static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;
            // Create an Aes object
            // with the specified key and IV.
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        //Write all data to the stream.
                        swEncrypt.Write(plainText);
                    }
                    // ToArray is called only after the StreamWriter, and with it the CryptoStream,
                    // has been disposed, so the final padded block is included in the result.
                    encrypted = msEncrypt.ToArray();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }
        #endregion

        #region AgeCheckBox
        /// <summary>
        /// Ticking the age confirmation is the only way, apart from a zero age limit, to enable
        /// AgreeButton.
        /// </summary>
        private void AgeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            AgreeButton.IsEnabled = true;
        }

        /// <summary>
        /// Unticking disables AgreeButton again, so the upload cannot start without the
        /// confirmation.
        /// </summary>
        private void AgeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            AgreeButton.IsEnabled = false;
        }

        /// <summary>
        /// The IV is the first 16 bytes of key, or key repeated in a cycle when it is shorter. The
        /// 32-byte key is that IV reversed and written twice, since aesKey[31 - i] = aesIV[i % 16]:
        /// i = 0 sets aesKey[31] = aesIV[0], and i = 16 sets aesKey[15] = aesIV[0]. An empty key
        /// throws DivideByZeroException in the cycling loop.
        /// </summary>
        private void GenerateKeyIV(byte[] key, byte[] aesKey, byte[] aesIV)
        {

            int aesKeyLength = 32;
            byte[] cachedKey = key.ToArray();
            if (cachedKey.Length >= 16)
            {
                Array.Copy(cachedKey, aesIV, 16);
            }
            else
            {
                for (int i = 0; i < 16; i++)
                {
                    aesIV[i] = cachedKey[i % cachedKey.Length];
                }
            }

            for (int i = 0; i < aesKeyLength; i++)
            {
                aesKey[aesKeyLength - i - 1] = aesIV[i % 16];
            }
        }
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Passes the localized HyperlinkNavigateUri string to Process.Start, not the URI
            // carried by the event arguments.
            Process.Start(this.FindResource("HyperlinkNavigateUri") as string);
        }
        /// <summary>
        /// Returns 20 when the country is unknown, the service answers with a status other than OK,
        /// or any exception occurs. Otherwise it returns the age for the matching region entry, or
        /// 0 when the list has no entry for the country, which lets UploadButton_Click skip the age
        /// check.
        /// </summary>
        private async Task<int> GetAgeLimit()
        {
            int ageLimit = 0;
            string countryCode = await GetCountryCode();
            if (countryCode == "")
            {
                return 20;
            }
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // The service's list is keyed by three-letter region codes, so a two-letter
                    // code is converted first, for example DE becomes DEU. An unknown code makes
                    // RegionInfo throw, which leads to the default of 20.
                    if (countryCode.Length == 2)
                    {
                        RegionInfo region = new RegionInfo(countryCode);
                        countryCode = region.ThreeLetterISORegionName;
                    }
                    var content = new StringContent("{\"AppID\":\"<APP_ID>\", \"AppKey\":\"<APP_KEY>\"}", Encoding.UTF8, "application/json");
                    var response = await client.PostAsync("https://region.example/api/RegionApi/GetAgeLimitList", content);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        AgeLimitList ageLimitList = System.Text.Json.JsonSerializer.Deserialize<AgeLimitList>(json);
                        foreach (Result result in ageLimitList.Result)
                        {
                            if (result.Region == countryCode)
                            {
                                ageLimit = result.age;
                                break;
                            }
                        }
                    }
                    else
                    {
                        return 20;
                    }
                }
                catch (Exception e)
                {
                    ShowLog("[ROGID.ROGIDService]GetAgeLimit Exception:" + e.Message);
                    return 20;
                }
            }
            return ageLimit;
        }
        #endregion

        #region CountryCode
        /// <summary>
        /// Accepts both code lengths because GetCountryCode may return a two-letter code from
        /// either service or whatever the header carries.
        /// </summary>
        private async Task<Boolean> GetIsChinaAsync()
        {
            string countryCode = await GetCountryCode();
            return (countryCode.Equals("CHN") || countryCode.Equals("CN"));
        }
        /// <summary>
        /// Tries three sources in turn: a response header from the first service, then the
        /// country_code2 field from a second service, then from a third, each used only when the
        /// one before it answered with a status other than OK. All three calls share one try block,
        /// so an exception, including the one GetValues throws for a missing header, ends the chain
        /// and returns the value found so far, which is empty when nothing succeeded.
        /// </summary>
        private async Task<string> GetCountryCode()
        {
            String countryCode = "";
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    var response = await client.GetAsync("https://geo.example/geo/");
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        countryCode = response.Headers.GetValues("website_code").FirstOrDefault();
                    }
                    else
                    {
                        client.DefaultRequestHeaders.Add("User-Agent", "ROGID/1.0.0.0");
                        response = await client.GetAsync("https://countrycode.example:14393/api/V1/Config/GetCountryCodeWithJSON");
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            var json = await response.Content.ReadAsStringAsync();
                            CountryCodeModel countryCodeModel = JsonConvert.DeserializeObject<CountryCodeModel>(json);
                            countryCode = countryCodeModel.country_code2;
                        }
                        else
                        {
                            client.DefaultRequestHeaders.Add("User-Agent", "ROGID/1.0.0.0");
                            response = await client.GetAsync("https://countrycode-cn.example:8044/api/V1/Config/GetCountryCodeWithJSON");
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                var json = await response.Content.ReadAsStringAsync();
                                CountryCodeModel countryCodeModel = JsonConvert.DeserializeObject<CountryCodeModel>(json);
                                countryCode = countryCodeModel.country_code2;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ShowLog("[ROGID.ROGIDService]GetCountryCode Exception:" + e.Message);
                }
            }
            return countryCode;
        }
        #endregion

        /// <summary>
        /// Returns true only when the ErrorReport value under the diagnosis registry key in HKLM is
        /// the string ErrorReportTest. A missing key, a missing value or a value of another type
        /// gives false, the last through a logged cast exception.
        /// </summary>
        private Boolean IsErrorReportTest()
        {
            ShowLog("IsErrorReportTest start");
            try
            {
                RegistryKey diagnosisReg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\BRIVERIA\\ARMOURY CRATE Diagnosis");
                if (diagnosisReg != null && "ErrorReportTest" == (string)diagnosisReg.GetValue("ErrorReport"))
                {
                    ShowLog("Error Report Test");
                    return true;
                }
            }
            catch (Exception ex)
            {
                ShowLog("get ErrorReportTest fail message: " + ex.Message);
            }
            ShowLog("IsErrorReportTest end");
            return false;
        }
    }
}
