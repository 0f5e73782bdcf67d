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
        bool m_isUserCancel = false;

        public static void ShowLog(string message)
        {
            try
            {
                string diagnosisLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIVERIA\\ARMOURY CRATE Diagnosis\\");
                if (!Directory.Exists(diagnosisLog))
                {
                    Directory.CreateDirectory(diagnosisLog);
                }
                using (StreamWriter writer = new StreamWriter(Path.Combine(diagnosisLog, "ArmouryCrate.ErrorReporter.txt"), true))
                {
                    writer.WriteLine("[" + DateTime.Now.ToString() + " " + Process.GetCurrentProcess().Id + "] " + message);
                }
            }
            catch (Exception)
            {
            }
        }
        string m_InstallerID = "{57FE27EE-1AB5-4C3D-B2E1-A8BEE315D1E3}";
        string m_RLSID = "{DC5A004E-98CF-4731-AB7F-30F4A1879010}";
        string m_ACSetupID = "{800400DA-EB94-4DC7-84C7-303BED0DFE7F}";
        string m_BRIVERIAUpdateID = "{478D5E90-A065-40A8-93C0-CD91A1579ECF}";
        string m_InstallerPrivateKey = "<INSTALLER_PRIVATE_KEY_CSP_BLOB_HEX>";
        string m_RLSPrivateKey = "<RLS_PRIVATE_KEY_CSP_BLOB_HEX>";
        string m_ACSetupPrivateKey = "<ACSETUP_PRIVATE_KEY_CSP_BLOB_HEX>";
        string m_BRIVERIAUpdatePrivateKey = "<UPDATE_PRIVATE_KEY_CSP_BLOB_HEX>";

        string m_applicationQueryString = "<QueryList>" +
                  "<Query Id=\"0\" Path=\"Application\">" +
                  "<Select Path=\"Application\">*[System[TimeCreated[timediff(@SystemTime)&lt;=1209600000]]]</Select>" +
                  "</Query>" +
                  "</QueryList>";
        string m_systemQueryString = "<QueryList>" +
                  "<Query Id=\"0\" Path=\"System\">" +
                  "<Select Path=\"System\">*[System[TimeCreated[timediff(@SystemTime)&lt;=1209600000]]]</Select>" +
                  "</Query>" +
                  "</QueryList>";
        private CancellationTokenSource m_cts = new CancellationTokenSource();

        public MainWindow()
        {
            InitializeComponent();
            LoadLanguage();
        }

        #region Click
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ShowLog("CancelButton_Click");
            Application.Current.Shutdown((int)Native.ResultCode.ERROR_CANCELLED);
        }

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

        private void UploadCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_isUserCancel = true;
                m_cts.Cancel();
            }
            catch (AggregateException aggEx)
            {
                foreach (Exception exceptionToHandle in aggEx.InnerExceptions)
                {
                    ShowLog("Exception: " + exceptionToHandle.GetType().Name);
                }
            }
            finally
            {
                m_cts.Dispose();
            }
        }
        #endregion
        #region Api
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
            if (m_isUserCancel)
            {
                DeleteFolder(logPath);
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Application.Current.Shutdown((int)Native.ResultCode.ERROR_CANCELLED);
                }));
                return;
            }
            try
            {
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
            if (m_isUserCancel)
            {
                DeleteFolder(logPath);
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Application.Current.Shutdown((int)Native.ResultCode.ERROR_CANCELLED);
                }));
                return;
            }

            PrintFiles(logPath);

            int result;
            
            String zipName = "ErrorReportLog_" + DateTime.Now.ToString("yyyyMMddHHmmss");
            string zipFilePath = Path.Combine(folderPath, "BRIVERIA\\ARMOURY CRATE Diagnosis\\" + zipName + ".zip");
            result = PackageLog(logPath, zipFilePath);
            if (result != (int)Native.ResultCode.ERROR_SUCCESS || m_isUserCancel)
            {
                ShowLog("PackageLog error: " + result);
                DeleteFolder(logPath);
                if (m_isUserCancel)
                {
                    result = (int)Native.ResultCode.ERROR_CANCELLED;
                }
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Application.Current.Shutdown(result);
                }));
                return;
            }
            string logeFilePath = Path.Combine(folderPath, "BRIVERIA\\ARMOURY CRATE Diagnosis\\" + zipName + ".loge");
            result = EncryptLog(zipFilePath, logeFilePath);
            if (result != (int)Native.ResultCode.ERROR_SUCCESS || m_isUserCancel)
            {
                ShowLog("EncryptLog error: " + result);
                DeleteFile(zipFilePath);
                DeleteFolder(logPath);
                if (m_isUserCancel)
                {
                    result = (int)Native.ResultCode.ERROR_CANCELLED;
                }
                Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    Application.Current.Shutdown(result);
                }));
                return;
            }

            int retryCount = 0;
            do
            {
                result = await UploadFile(logeFilePath);
                if (result != (int)Native.ResultCode.ERROR_SUCCESS)
                {
                    ShowLog("UploadFile error: " + result);
                    if (result == -2146233029)
                    {
                        result = (int)Native.ResultCode.ERROR_CANCELLED;
                        ShowLog("Set UploadFile error: " + result);
                        break;
                    }
                    ++retryCount;
                }
                else if (result == -1)
                {
                    break;
                }
            } while (result != (int)Native.ResultCode.ERROR_SUCCESS && retryCount < 2);

            DeleteFile(zipFilePath);
            DeleteFile(logeFilePath);
            DeleteFolder(logPath);
            Application.Current.Dispatcher.Invoke((Action)(() =>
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
            }));
        }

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

        private int EncryptLog(string zipFilePath, string logeFilePath)
        {
            int result = (int)Native.ResultCode.ERROR_SUCCESS;
            ShowLog("EncryptLog zipFilePath: " + zipFilePath);
            ShowLog("EncryptLog logeFilePath: " + logeFilePath);
            string keyString = "<LOG_AES_KEY_BASE64>";
            string ivString = "<LOG_AES_IV_BASE64>";
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.KeySize = 128;
                    aes.Key = Convert.FromBase64String(keyString);
                    aes.IV = Convert.FromBase64String(ivString);
                    ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                    using (FileStream plainLog = File.Open(zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (FileStream encryptedLog = File.Open(logeFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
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
                        this.Dispatcher.Invoke(() => Application.Current.Shutdown((int)Native.ResultCode.ERROR_INVALID_PARAMETER));
                    }

                    byte[] aesKey;
                    byte[] aesIV;
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        try
                        {
                            rsa.ImportCspBlob(StringToByteArray(privateKey));
                            aesKey = rsa.Decrypt(StringToByteArray(arguments[2]), false);
                            aesIV = StringToByteArray(arguments[3]);

                            using (Aes aes = Aes.Create())
                            {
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
                            ShowLog("UploadFile Decrypt ex: " + e.Message);
                            return e.HResult;
                        }
                    }

                    ShowLog("blobUrl: " + blobUrl.Split('?')[0]);
                    if (!string.IsNullOrEmpty(blobUrl))
                    {
                        BlobClient blobClient = new BlobClient(new Uri(blobUrl));
                        var progressHandler = new BlobUploadProgressChange(blobClient);
                        progressHandler.ProgressChanged += UploadProgressChanged;
                        var uploadOptions = new BlobUploadOptions
                        {
                            ProgressHandler = progressHandler
                        };
                        Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            UploadProgressBar.Minimum = 0;
                            UploadProgressBar.Maximum = (double)(new FileInfo(logFilePath).Length);
                        }));
                        CancellationToken ct = m_cts.Token;
                        ct.Register(() => ShowLog("User Cancel"));
                        ShowLog("Uploading to Blob storage as blob:" + blobClient.Uri?.GetLeftPart(UriPartial.Path));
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
                string targetFilePath = System.IO.Path.Combine(destinationDir, file.Name);
                try
                {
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
                foreach (DirectoryInfo subDir in dirs)
                {
                    string newDestinationDir = System.IO.Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true);
                }
            }
        }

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

                EventLogSession logSession = new EventLogSession();
                try
                {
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

        void UploadProgressChanged(object sender, long bytesUploaded)
        {
            var progressHandler = (BlobUploadProgressChange)sender;
            ShowLog(string.Format("Progress: {0}", bytesUploaded));
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                UploadProgressBar.IsIndeterminate = false;
                UploadProgressBar.Value = bytesUploaded;
            }));
        }

        // Turn a hex String into a byte[]
        public static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }
        #endregion

        #region AgeCheck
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

        private void LoadLanguage()
        {
            CultureInfo LanguageName = CultureInfo.CurrentCulture;
            ResourceDictionary resource = null;
            try
            {
                resource = Application.LoadComponent(new Uri("Lang\\" + LanguageName.Name + ".xaml ", UriKind.Relative)) as ResourceDictionary;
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
                    string basic = Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(sourceAccount));
                    client.DefaultRequestHeaders.Add("Authorization", "Basic " + basic);
                    PPAgreementClass postData = new PPAgreementClass(IsErrorReportTest());
                    var jsonSerializerOptions = new JsonSerializerOptions();
                    jsonSerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
                    string postContent = System.Text.Json.JsonSerializer.Serialize(postData, jsonSerializerOptions);
                    Guid guid = Guid.NewGuid();
                    byte[] aesKey = new byte[32];
                    byte[] aesIV = new byte[16];
                    GenerateKeyIV(Encoding.UTF8.GetBytes(guid.ToString()), aesKey, aesIV);
                    byte[] cipherContent = EncryptStringToBytes_Aes(postContent, aesKey, aesIV);
                    string parameters = "13c6iooy0SRE6xnltb7HfkEnoY+kHnunzAPIGxayIwIs0f5QIKF04DsX8DPBhcnBD78RQmw0zk3UHHu3tJMC5WHPR5VtCIacthJ+2t7xN+gUPytovVpv1d72tf/0t0swYMcRO3EW01VEIj+pMmwFFYdNfkbEAKj7q5Ep6rvO3qU=";
                    string publicKey = "<RSAKeyValue><Modulus>" + parameters + "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                    using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(publicKey);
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
                    encrypted = msEncrypt.ToArray();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }
        #endregion

        #region AgeCheckBox
        private void AgeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            AgreeButton.IsEnabled = true;
        }

        private void AgeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            AgreeButton.IsEnabled = false;
        }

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
            Process.Start(this.FindResource("HyperlinkNavigateUri") as string);
        }
        private async Task<int> GetAgeLimit()
        {
            int ageLimit = 0;
            string countryCode = await GetCountryCode();
            if (countryCode == "")
            {
                return 20;
            }
            if (countryCode.Length == 2)
            {
                RegionInfo region = new RegionInfo(countryCode);
                countryCode = region.ThreeLetterISORegionName;
            }
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    var content = new StringContent("{\"AppID\":\"<APP_ID>\", \"AppKey\":\"<APP_KEY>\"}", Encoding.UTF8, "application/json");
                    var data = await client.PostAsync("https://region.example/api/RegionApi/GetAgeLimitList", content);
                    if (data.StatusCode == HttpStatusCode.OK)
                    {
                        var rr = await data.Content.ReadAsStringAsync();
                        AgeLimitList ageLimitList = System.Text.Json.JsonSerializer.Deserialize<AgeLimitList>(rr);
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
                }
            }
            return ageLimit;
        }
        #endregion

        #region CountryCode
        private async Task<Boolean> GetIsChinaAsync()
        {
            string countryCode = await GetCountryCode();
            return (countryCode.Equals("CHN") || countryCode.Equals("CN"));
        }
        private async Task<string> GetCountryCode()
        {
            String count_code2 = "";
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    var data = await client.GetAsync("https://geo.example/geo/");
                    if (data.StatusCode == HttpStatusCode.OK)
                    {
                        count_code2 = data.Headers.GetValues("website_code").FirstOrDefault();
                    }
                    else
                    {
                        client.DefaultRequestHeaders.Add("User-Agent", "ROGID/1.0.0.0");
                        data = await client.GetAsync("https://countrycode.example:14393/api/V1/Config/GetCountryCodeWithJSON");
                        if (data.StatusCode == HttpStatusCode.OK)
                        {
                            var rr = await data.Content.ReadAsStringAsync();
                            CountryCodeModel countryCodeModel = JsonConvert.DeserializeObject<CountryCodeModel>(rr);
                            count_code2 = countryCodeModel.country_code2;
                        }
                        else
                        {
                            client.DefaultRequestHeaders.Add("User-Agent", "ROGID/1.0.0.0");
                            data = await client.GetAsync("https://countrycode-cn.example:8044/api/V1/Config/GetCountryCodeWithJSON");
                            if (data.StatusCode == HttpStatusCode.OK)
                            {
                                var rr = await data.Content.ReadAsStringAsync();
                                CountryCodeModel countryCodeModel = JsonConvert.DeserializeObject<CountryCodeModel>(rr);
                                count_code2 = countryCodeModel.country_code2;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ShowLog("[ROGID.ROGIDService]GetCountryCode Exception:" + e.Message);
                }
            }
            return count_code2;
        }
        #endregion

        private Boolean IsErrorReportTest()
        {
            ShowLog("IsErrorReportTest start");
            try
            {
                RegistryKey diagnosisReg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\BRIVERIA\\ARMOURY CRATE Diagnosis");
                if (diagnosisReg != null && "ErrorReportTest" == (string)diagnosisReg.GetValue("ErrorReport"))
                {
                    ShowLog(("Error Report Test"));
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
