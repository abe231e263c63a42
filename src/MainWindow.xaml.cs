using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using Ionic.Zip;

namespace VpnDownloader
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MELSAVAN");
        public MainWindow()
        {
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
                InitializeComponent();
                this.Left = SystemParameters.WorkArea.Right / 2 - this.Width / 2;
                this.Top = SystemParameters.WorkArea.Bottom / 2 - this.Height / 2;
                this.Topmost = true;
                Infolabel.Content = "Checking for updates...";
                BackgroundWorker bw = new BackgroundWorker();
                bw.RunWorkerCompleted += Bw_RunWorkerCompleted;
                bw.DoWork += Bw_DoWork;
                bw.RunWorkerAsync();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

        }
        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            System.Threading.Thread.Sleep(2000);
            this.Close();
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (new System.Reflection.AssemblyName(args.Name).Name != "DotNetZip")
                return null;
            using (var resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("VpnDownloader.DotNetZip.dll"))
            {
                var assembly = new byte[resource.Length];
                resource.Read(assembly, 0, assembly.Length);
                return System.Reflection.Assembly.Load(assembly);
            }
        }
        private void setPer(int per)
        {
            this.Dispatcher.Invoke(() =>
                {
                    perbox.Margin = new System.Windows.Thickness(10, 100, 446 - per/100d*436, 10);
                });
        }
        private void setLabel(string text)
        {
            this.Dispatcher.Invoke(() =>
            {
                Infolabel.Content = text;
            });
        }
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                bool haveToDownload = false;
                try
                {
                    if (File.Exists(Path.Combine(filepath, "Version.txt")))
                    {
                        string actversion = File.ReadAllText(Path.Combine(filepath, "Version.txt"));

                        WebClient client = new WebClient();
                        client.Proxy = null;
                        string serverVersion = client.DownloadString("http://downloads.example/Version.txt");
                        if (Int32.Parse(serverVersion) > Int32.Parse(actversion))
                            haveToDownload = true;
                    }
                    else
                    {
                        haveToDownload = true;
                    }
                }
                catch (Exception)
                {
                    haveToDownload = true;
                }
                setPer(20);


                if (haveToDownload)
                {
                    setLabel("Downloading update...");
                    WebClient client = new WebClient();
                    client.Proxy = null;
                    byte[] release = client.DownloadData("http://downloads.example/Release.zip");
                    if (Directory.Exists(filepath))
                    {
                        foreach (string file in Directory.GetFiles(filepath))
                        {
                            File.Delete(file);
                        }
                    }
                    else
                    {
                        Directory.CreateDirectory(filepath);
                    }
                    File.WriteAllBytes(Path.Combine(filepath, "Release.zip"), release);
                    setPer(60);
                    setLabel("Unpacking update...");
                    ZipFile zip = ZipFile.Read(Path.Combine(filepath, "Release.zip"));

                    foreach (ZipEntry entry in zip)
                    {
                        entry.Extract(filepath, ExtractExistingFileAction.OverwriteSilently);
                    }
                    zip.Dispose();
                }
                setPer(90);
                setLabel("Launching");
                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(filepath, "Vpn.exe");
                p.StartInfo.Arguments = "-n";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                p.Start();
                setPer(100);
                setLabel("All completed!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
