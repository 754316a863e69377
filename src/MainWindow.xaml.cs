/*
 * Provides a small WPF window that switches a game patch on or off and removes its files, all in
 * the folder holding this executable. The constructor fills a Files instance with fixed file names
 * and picks the toggle label from whether the disabled dinput8 proxy exists, then makes the window
 * its own DataContext. YamaDurumunuDegistir toggles each of two proxy DLLs by renaming it between
 * its live name and a disabled name. DosyalariKaldir deletes the listed files and has cmd delete
 * the executable after the process ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

namespace yama_kaldir
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Both properties raise no change notification, so the constructor sets them before
        /// assigning DataContext.
        /// </summary>
        public string WindowTitle { get; set; }
        public string ActivenessState { get; set; }

        private string _programtitle = "Dead Space Remake Yama Pasifleştirme/Kaldırma";
        private string _maindllname = "Deadspace Hook.dll";
        private string _proxydllname = "dinput8.dll";
        private string _proxydllname1 = "d3d11.dll";
        /// <summary>
        /// Disabled names paired with the two proxy names above; the toggle renames each proxy
        /// between its live and disabled name.
        /// </summary>
        private string _proxydllnametochange = "dinput8_6s.dll";
        private string _proxydllnametochange1 = "d3d11_6s.dll";
        private string _origproxydllname = "dinput8_orig.dll";
        private string _textfilename = "Yama_Notlar.txt";
        private string _texttomaindllname = "ceviri.dll";
        private string _splashscreenjpg = "splashscreen.jpg";
        private string _activestatestring = "Aktifleştir";
        private string _deactivatestatestring = "Pasifleştir";
        public Files Files { get; set; }

        public MainWindow()
        {
            InitializeComponent();
            WindowTitle = _programtitle;
            Files = new Files();
            Files.MainDLLName = _maindllname;
            Files.ProxyDLLName = _proxydllname;
            Files.ProxyDLLName1 = _proxydllname1;
            Files.ProxyDLLNameToChange = _proxydllnametochange;
            Files.ProxyDLLNameToChange1 = _proxydllnametochange1;
            Files.OrigProxyDLLName = _origproxydllname;
            Files.TextFileName = _textfilename;
            Files.TextToMainDLLName = _texttomaindllname;
            Files.SplashScreenJPG = _splashscreenjpg;
            // Only the dinput8 pair decides the label: if its disabled copy exists, the patch is
            // taken as off and the button shows _activestatestring, otherwise
            // _deactivatestatestring. The d3d11 pair is not checked.
            if (File.Exists(Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, _proxydllnametochange)))
            {
                ActivenessState = _activestatestring;
            }
            else
            {
                ActivenessState = _deactivatestatestring;
            }

            // Assigned last so the bindings read the values already set above.
            DataContext = this;
        }

        private void CikisYap(object sender, EventArgs e) { Application.Current.Shutdown(); }

        private void YamaDurumunuDegistir(object sender, EventArgs e)
        {
            var location = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            string dllToDisable = Path.Combine(location, Files.ProxyDLLName);
            string dllToDisableNameChanged = Path.Combine(location, Files.ProxyDLLNameToChange);
            string dllToDisable1 = Path.Combine(location, Files.ProxyDLLName1);
            string dllToDisableNameChanged1 = Path.Combine(location, Files.ProxyDLLNameToChange1);

            // Renaming moves the proxy out of the name the game loads, which switches the patch
            // off; renaming back switches it on. If both the live and renamed names exist, only
            // the live one is moved, over the renamed one.
            if (File.Exists(dllToDisable))
            {
                // File.Delete does nothing when the file is absent, and File.Move throws when the
                // target exists, so this clears the way for the move.
                File.Delete(dllToDisableNameChanged);
                File.Move(dllToDisable, dllToDisableNameChanged);

                MessageBox.Show("Yama başarıyla pasifleştirildi.", "Başarılı");

                // Shutdown does not end this method, so the d3d11 pair below is still checked and
                // toggled in the same click.
                Application.Current.Shutdown();
            }
            else if (File.Exists(dllToDisableNameChanged))
            {
                File.Move(dllToDisableNameChanged, dllToDisable);

                MessageBox.Show("Yama başarıyla aktifleştirildi.", "Başarılı");

                Application.Current.Shutdown();
            }
            // This pair flips on its own state, apart from the first. For example, live dinput8
            // with disabled d3d11 becomes disabled dinput8 with live d3d11. When neither name of
            // either pair exists, nothing is shown and the app stays open.
            if (File.Exists(dllToDisable1))
            {
                File.Delete(dllToDisableNameChanged1);
                File.Move(dllToDisable1, dllToDisableNameChanged1);

                MessageBox.Show("Yama başarıyla pasifleştirildi.", "Başarılı");

                Application.Current.Shutdown();
            }
            else if (File.Exists(dllToDisableNameChanged1))
            {
                File.Move(dllToDisableNameChanged1, dllToDisable1);

                MessageBox.Show("Yama başarıyla aktifleştirildi.", "Başarılı");

                Application.Current.Shutdown();
            }
        }

        private void DosyalariKaldir(object sender, EventArgs e)
        {
            var location = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            var mainDLLPath = Path.Combine(location, Files.MainDLLName);
            var proxyDLLPath = Path.Combine(location, Files.ProxyDLLName);
            var proxyDLLPathToChange = Path.Combine(location, Files.ProxyDLLNameToChange);
            var proxyDLLPath1 = Path.Combine(location, Files.ProxyDLLName1);
            var proxyDLLPathToChange1 = Path.Combine(location, Files.ProxyDLLNameToChange1);
            var origProxyDLLPath = Path.Combine(location, Files.OrigProxyDLLName);
            var textToMainDLLPath = Path.Combine(location, Files.TextToMainDLLName);
            var textFilePath = Path.Combine(location, Files.TextFileName);
            var splashScreenFilePath = Path.Combine(location, Files.SplashScreenJPG);

            // When the live dinput8 proxy is absent, this path falls back to the disabled name.
            // That file is already removed by the proxyDLLPathToChange delete, so the later check
            // finds nothing.
            if (!File.Exists(proxyDLLPath))
            {
                proxyDLLPath = Path.Combine(location, Files.ProxyDLLNameToChange);
            }

            // Uses the Windows Forms message box for its Yes/No buttons. Answering No leaves every
            // file in place and the window open.
            if (System.Windows.Forms.MessageBox.Show("Yamayı kaldırmak istediğinizden emin misiniz?", "Yama Kaldırılacak", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Any failing delete stops the rest, including the self-delete, and the app shows
                // the error before it closes.
                try
                {
                    // Each file is deleted only if present, so a partly removed install still goes
                    // through. The order is the hook DLL, both proxy pairs, the notes file, the
                    // translation DLL, the original dinput8 copy and the splash image.
                    if (File.Exists(mainDLLPath)) { File.Delete(mainDLLPath); }
                    if (File.Exists(proxyDLLPathToChange)) { File.Delete(proxyDLLPathToChange); }
                    if (File.Exists(proxyDLLPath)) { File.Delete(proxyDLLPath); }
                    if (File.Exists(proxyDLLPathToChange1)) { File.Delete(proxyDLLPathToChange1); }
                    if (File.Exists(proxyDLLPath1)) { File.Delete(proxyDLLPath1); }
                    if (File.Exists(textFilePath)) { File.Delete(textFilePath); }
                    if (File.Exists(textToMainDLLPath)) { File.Delete(textToMainDLLPath); }
                    if (File.Exists(origProxyDLLPath)) { File.Delete(origProxyDLLPath); }
                    if (File.Exists(splashScreenFilePath)) { File.Delete(splashScreenFilePath); }

                    // A running executable cannot delete its own file, so a hidden cmd does it.
                    // choice with /T 1 /D Y times out after one second selecting Y, which gives
                    // Shutdown time to end this process before Del removes the executable.
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        Arguments = "/C choice /C Y /N /D Y /T 1 & Del \"" + Assembly.GetExecutingAssembly().Location + "\"",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        FileName = "cmd.exe"
                    };

                    Process.Start(startInfo);
                    Application.Current.Shutdown();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Yama kaldırılamadı: " + ex.Message, "Hata");
                    Application.Current.Shutdown();
                }
            }
        }
    }

    /// <summary>
    /// This class keeps files for easy access
    /// </summary>
    public class Files
    {
        /// <summary>
        /// Plain file names, not paths; MainWindow combines each with the executable's folder.
        /// </summary>
        public string MainDLLName { get; set; }
        public string SplashScreenJPG { get; set; }
        public string ProxyDLLName { get; set; }
        public string ProxyDLLName1 { get; set; }
        public string ProxyDLLNameToChange { get; set; }
        public string ProxyDLLNameToChange1 { get; set; }
        public string OrigProxyDLLName { get; set; }
        public string TextFileName { get; set; }
        public string TextToMainDLLName { get; set; }
        public List<string> AdditionalFiles { get; set; }
    }
}
