/*
 * Imports cards from a chosen WAD file. Next unpacks the file into a temporary folder, gathers the
 * extracted card XML into the card folder and the illustrations into the temp root, then parses
 * each card. Duplicate titles, Basic cards, tokens and unparseable files are deleted, and kept
 * cards get their artwork converted. Progress updates for each file, the temp folder is removed at
 * the end, and Skip or Finish close the dialog with a true result.
 */
namespace DeckBuilder
{
    using DeckBuilder.Utils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Forms;

    /// <summary>
    /// Interaction logic for PreprocessWindow.xaml
    /// </summary>
    public partial class PreprocessWindow : System.Windows.Window
    {
        public PreprocessWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Enables Next only after a file is picked, which gives Process a path in txtFile.
        /// </summary>
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "WAD文件(*.WAD)|*.WAD";
            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFile.Text = openDialog.FileName;
                btnNext.IsEnabled = true;
            }
        }

        /// <summary>
        /// Process runs synchronously on the UI thread, so Finish becomes enabled only after every
        /// card file has been handled.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            panelA.Visibility = Visibility.Collapsed;
            panelB.Visibility = Visibility.Visible;
            Process();
            btnFinish.IsEnabled = true;
        }

        /// <summary>
        /// Skip returns the same true DialogResult as Finish.
        /// </summary>
        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void btnFinish_Click(object sender, RoutedEventArgs e)
        {
            CloseDialog();
        }

        private void CloseDialog()
        {
            this.DialogResult = true;
            this.Close();
        }

        private void Process()
        {
            //Create tmp directory.
            DirectoryInfo tmpDir = Directory.CreateDirectory(Const.TempPath);

            //解包WAD文件。
            FileInfo wadFile = new FileInfo(txtFile.Text);
            FileUtil.UnpackWad(wadFile.FullName, Const.TempPath);

            //移动卡牌资源文件。
            DirectoryInfo localCardDir = Directory.CreateDirectory(Const.CardsPath);
            // Files from every CARDS folder, at any depth, are flattened into Const.CardsPath.
            var extractCardFiles = from d in tmpDir.GetDirectories("CARDS", SearchOption.AllDirectories)
                                   from f in d.GetFiles()
                                   select f;
            FileUtil.MoveFiles(extractCardFiles, Const.CardsPath);

            //移动卡牌插图文件。
            Directory.CreateDirectory(Const.IllustrationsPath);
            var extractIllusFiles = from d in tmpDir.GetDirectories("ILLUSTRATIONS", SearchOption.AllDirectories)
                                    from f in d.GetFiles()
                                    select f;
            // Illustrations stay under the temp root, where ConvertTdx reads them by ArtId before
            // the temp folder is removed.
            FileUtil.MoveFiles(extractIllusFiles, Const.TempPath);

            FileInfo[] cardFiles = localCardDir.GetFiles();
            List<string> names = new List<string>();

            //进度条。
            double curProgress = 0;
            // Each file adds an equal share: 4 files give steps of 25, ending at 100. With no
            // files the loop never runs.
            double progressStep = 100d / cardFiles.Length;
            Action<string, double> setProgress = (info, value) =>
            {
                txtInfo.Text = info;
                pgbStatus.Value = value;
            };

            foreach (FileInfo file in cardFiles)
            {
                //更新进度。
                curProgress += progressStep;
                this.Dispatcher.Invoke(setProgress, System.Windows.Threading.DispatcherPriority.Input, string.Format("Analyse {0}...", file.Name), curProgress);

                try
                {
                    //解析卡牌。
                    var card = Model.Card.Parse(FileUtil.LoadFromXmlFile<Model.XmlEntity.XmlCard>(file.FullName));
                    //删除重复的卡牌。
                    if (!names.Exists(d => (d == card.Title)) && !card.SuperType.Equals("Basic") && card.Token == null)
                    {
                        // Only the first card for each title that is neither Basic nor a token is
                        // kept and has its artwork converted; names records the kept titles.
                        FileUtil.ConvertTdx(card.ArtId, Const.TempPath, Const.IllustrationsPath);
                        names.Add(card.Title);
                    }
                    else
                    {
                        // Rejected cards have their XML deleted, so Const.CardsPath keeps only the
                        // cards that passed.
                        file.Delete();
                    }
                }
                catch (System.Exception ex)
                {
                    // Shows the file path, a blank line, then the innermost exception message; the
                    // file is then deleted and the loop continues.
                    string msg = String.Format("{0}" + Environment.NewLine + Environment.NewLine + "{1}", file.FullName, GetInnerException(ex).Message);
                    System.Windows.MessageBox.Show(msg, "WARNING", MessageBoxButton.OK);
                    file.Delete();
                }
            }
            //删除缓存文件夹。
            tmpDir.Delete(true);
            this.Dispatcher.Invoke(setProgress, System.Windows.Threading.DispatcherPriority.Input, "Press FINISH and enjoy it.", 100d);
        }
        /// <summary>
        /// Follows InnerException links recursively and returns the deepest exception in the chain.
        /// </summary>
        private System.Exception GetInnerException(System.Exception ex)
        {
            if (ex.InnerException != null)
                return GetInnerException(ex.InnerException);
            else
                return ex;
        }
    }
}
