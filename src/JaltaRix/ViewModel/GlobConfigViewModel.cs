/*
 * Backs the settings dialog that picks the UI language and the .odotld file named in
 * Config\GlobalConfig.xml. The constructor loads the XML and keeps the language and file path it
 * read as the "Old" values. The user can then change them through Languages, a file dialog or a
 * dropped file. OKCommand compares the edited values with the originals, copies a new file into
 * the GSD folder, writes the changed elements back and, if anything was saved, offers to restart
 * the program. OK sets DialogResult to true and Cancel sets it to false.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using JaltaRix.DllResouces;
using System.Runtime.CompilerServices;

namespace JaltaRix.ViewModel
{
    public class GlobConfigViewModel : ViewModelBase
    {
        private string appGSDName = "";
        /// <summary>
        /// Stays null when the XML file is absent; in that case the constructor leaves every field
        /// at its default.
        /// </summary>
        private XDocument configDoc;
        private bool? dialogResult;

        private string appLanguage = "";
        /// <summary>
        /// The values read at load; OK writes only what differs from them.
        /// </summary>
        private string appLanguageOld = "";
        private string appGSDPath = "";
        private string appGSDPathOld = "";

        private List<string> languages = new List<string>();
        public RelayCommand<DragEventArgs> DropCommand { get; set; }

        public GlobConfigViewModel()
        {
            // A relative path, so it resolves against the process's current directory, not
            // BaseDirectory as the GSD folder does.
            if (File.Exists("Config\\GlobalConfig.xml"))
            {
                configDoc = XDocument.Load("Config\\GlobalConfig.xml");

                // Any stored language other than exactly "en-US" is shown as Chinese.
                if (configDoc.Root.Element("language").Value == "en-US")
                {
                    appLanguageOld = Strings.English;
                }
                else
                {
                    appLanguageOld = Strings.Chinese;
                }

                AppLanguage = appLanguageOld;


                appGSDName = configDoc.Root.Element("GsdName").Value;


                // The file lives in the GSD folder beside the executable; for example, GsdName
                // a.odotld gives <BaseDirectory>GSD\a.odotld.
                appGSDPathOld = $"{AppDomain.CurrentDomain.BaseDirectory}GSD\\" + appGSDName;
                AppGSDPath = appGSDPathOld;

                UpdataLanguageName();
                // Created only when the XML loaded, so without the file the drop binding has no
                // command.
                DropCommand = new RelayCommand<DragEventArgs>(OnDrop);
            }
        }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                RaisePropertyChanged(nameof(DialogResult));
            }
        }

        public List<string> Languages
        {
            get { return languages; }
            set
            {
                languages = value;
                RaisePropertyChanged(nameof(Languages));
            }
        }

        public string AppLanguage
        {
            get { return appLanguage; }
            set
            {
                appLanguage = value;
                RaisePropertyChanged(nameof(AppLanguage));
            }


        }

        public string AppGSDPath
        {
            get { return appGSDPath; }
            set
            {
                appGSDPath = value;
                RaisePropertyChanged(nameof(AppGSDPath));
            }
        }

        /// <summary>
        /// Accepts exactly one dropped file with an .odotld extension, compared case-insensitively.
        /// Only a wrong extension shows a message; the other rejections are silent. The path is
        /// only staged here, and nothing is copied until OK.
        /// </summary>
        private void OnDrop(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            var files = (string[])(e.Data.GetData(DataFormats.FileDrop));

            if (files == null || files.Length != 1)
            {
                return;
            }

            string path = files[0];
            var extension = Path.GetExtension(path);

            if(extension?.ToLower()!=".odotld")
            {
                MessageBox.Show("The file format is incorrect and the suffix should be \".odotld\"");
                return;
            }
            
            AppGSDPath = path;
        }

        public RelayCommand OKCommand
        {
            get => new RelayCommand(() =>
            {
                bool isSaved = false;
                if (AppGSDPath != appGSDPathOld)
                {
                    // The new file's name is kept but placed in the existing GSD folder; for
                    // example, old C:\App\GSD\a.odotld and new D:\x\b.odotld give
                    // C:\App\GSD\b.odotld.
                    var filePath = Path.GetDirectoryName(appGSDPathOld) + "\\" + Path.GetFileName(AppGSDPath);

                    try
                    {
                        // A file picked from inside the GSD folder is not copied, because copying
                        // a file onto itself throws; only GsdName changes.
                        if (Path.GetDirectoryName(appGSDPathOld) != Path.GetDirectoryName(AppGSDPath))
                        {
                            // Overwrite is true, so a file of the same name in the GSD folder is
                            // replaced.
                            File.Copy(AppGSDPath, filePath, true);
                        }

                        configDoc.Root.Element("GsdName").Value = Path.GetFileName(AppGSDPath);
                        configDoc.Save("Config\\GlobalConfig.xml");

                        isSaved = true;
                    }
                    catch
                    {
                        // Any failure, such as no write access to the program folder, leaves
                        // isSaved untouched for this part and shows one message.
                        MessageBox.Show(Strings.NeedAdministrator);
                    }

                }
                // The language is compared by its display text and stored as a culture code:
                // English becomes en-US, and anything else becomes zh-CN.
                if (AppLanguage != appLanguageOld)
                {
                    if (AppLanguage == Strings.English)
                    {
                        configDoc.Root.Element("language").Value = "en-US";
                    }
                    else
                    {
                        configDoc.Root.Element("language").Value = "zh-CN";
                    }

                    try
                    {
                        // Saving the whole document again also carries any GsdName change made
                        // above.
                        configDoc.Save("Config\\GlobalConfig.xml");

                        isSaved = true;
                    }
                    catch
                    {
                        MessageBox.Show(Strings.NeedAdministrator);
                    }
                }

                // The new settings take effect only after a restart: on Yes, a new instance starts
                // from BaseDirectory and this one shuts down.
                if (isSaved)
                {
                    if (MessageBox.Show(Strings.NeedReset, Strings.Message, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        Process pro = new Process();

                        pro.StartInfo.FileName = $"{AppDomain.CurrentDomain.BaseDirectory}Norverio Configuration Software.exe";
                        pro.StartInfo.UseShellExecute = false;
                        pro.Start();
                        Application.Current.Shutdown();
                    }
                }

                // Reached in every case, including after a failed save or a declined restart.
                DialogResult = true;
                

            }, false);
        }



        public RelayCommand CancelCommand
        {
            get => new RelayCommand(() =>
            {
                DialogResult = false;
            }, false);
        }

        /// <summary>
        /// Refilled in place without raising Languages; this works because it runs in the
        /// constructor, before any binding reads the list.
        /// </summary>
        private void UpdataLanguageName()
        {
            Languages.Clear();
            Languages.Add(Strings.English);
            Languages.Add(Strings.Chinese);
        }

        public RelayCommand DoChangeGSD
        {
            get => new RelayCommand(() =>
            {
                ChangeGSD();
            }, false);
        }

        /// <summary>
        /// A WinForms file dialog filtered to .odotld; cancelling leaves AppGSDPath unchanged.
        /// </summary>
        public void ChangeGSD()
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "odotld | *.odotld";
            
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                AppGSDPath = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Localized captions for XAML binding, read from Strings on each get.
        /// </summary>
        public string Chinese { get => Strings.Chinese; }
        public string English { get => Strings.English; }
        public string Language { get => Strings.Language; }
        public string GSDPath { get => Strings.GSDPath; }
        public string OK { get => Strings.OK; }
        public string Cancel { get => Strings.Cancel; }
        public string SoftwareConfig { get => Strings.SoftwareConfig; }
        public string Config { get => Strings.Config; }

    }
}
