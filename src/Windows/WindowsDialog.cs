/*
 * Implements the domain dialog interfaces with Windows Forms. Each class receives a
 * SubWindowViewModelFactory through SetFactory and calls its CreateDialog before anything is
 * shown, so SetFactory must run first or Show throws on the null field. The message dialogs pass
 * the text and button captions to a DialogNormal form, show it modally and return its Result. The
 * file dialogs build an OpenFileDialog or SaveFileDialog with a filter chosen from the SqFileType,
 * optionally preset its folder and file name, and wrap the OK flag and chosen path in a result
 * object.
 */
using SpriteEditor.Domain.Dialog;
using SpriteEditor.ViewModel;
using System.Windows.Forms;
using SpriteEditor.Domain;
using SpriteEditor.Resources;

namespace SpriteEditor.Windows
{
    /// <summary>
    /// Shows a modal message form with yes, no and cancel captions supplied by the caller and
    /// reports how it was closed as an SqDialogResult.
    /// </summary>
    class WindowsDialog : IDialog
    {
        /// <summary>
        /// Stays null until SetFactory is called; Show dereferences it without a check.
        /// </summary>
        SubWindowViewModelFactory vmFactory;

        public void SetFactory(SubWindowViewModelFactory vmFactory)
        {
            this.vmFactory = vmFactory;
        }

        public SqDialogResult Show(string text,
            string title,
            string yesText,
            string noText,
            string cancelText)
        {
            using DialogNormal dialog = new(
                vmFactory.CreateDialog(),
                text,
                title,
                yesText,
                noText,
                cancelText
                );

            // NOTE:
            // DialogResultのメンバが変更された時、エラー用のDialogにも修正すべき
            dialog.ShowDialog();

            // The result is read inside the using scope, so it is taken before the form is
            // disposed.
            return dialog.Result;
        }
    }
    /// <summary>
    /// Error-message counterpart of WindowsDialog; it builds and shows the same DialogNormal form
    /// and returns its Result.
    /// </summary>
    class WindowsErrorDialog : IErrorDialog
    {
        SubWindowViewModelFactory vmFactory;

        public void SetFactory(SubWindowViewModelFactory vmFactory)
        {
            this.vmFactory = vmFactory;
        }

        public SqDialogResult Show(string text,
            string title,
            string yesText,
            string noText,
            string cancelText)
        {
            DialogNormal dialog = new(
                vmFactory.CreateDialog(),
                text,
                title,
                yesText,
                noText,
                cancelText
                );

            // NOTE:
            // DialogResultのメンバが変更された時、エラー用のDialogにも修正すべき
            dialog.ShowDialog();

            return dialog.Result;
        }
    }

    class WindowsOpenDialog : IOpenDialog
    {
        SubWindowViewModelFactory vmFactory;


        public void SetFactory(SubWindowViewModelFactory vmFactory)
        {
            this.vmFactory = vmFactory;
        }

        /// <summary>
        /// Opens without a starting location; FilterIndex is left unset, so the first filter pair
        /// is the one selected.
        /// </summary>
        public SqOpenDialogResult Show(SqFileType type)
        {
            // NOTE: ダイアログ表示中はフォームに操作できないようにする
            vmFactory.CreateDialog();

            OpenFileDialog ofd = new();

            ofd.Filter = getFilter(type);

            // ShowDialog blocks until the user closes the dialog, and the path is built from
            // FileName even on cancel, so callers must check the flag before using the path.
            return new SqOpenDialogResult(
                ofd.ShowDialog() == DialogResult.OK,
                new FilePath(ofd.FileName));
        }

        public SqOpenDialogResult Show(SqFileType type,
            FilePath initialPath)
        {
            // NOTE: ダイアログ表示中はフォームに操作できないようにする
            vmFactory.CreateDialog();

            OpenFileDialog ofd = new();

            ofd.Filter = getFilter(type);
            // Both values come from initialPath, so the dialog starts in that folder with that
            // name already filled in.
            ofd.InitialDirectory = initialPath.DirectoryPath;
            ofd.FileName = initialPath.FileName;

            return new SqOpenDialogResult(
                ofd.ShowDialog() == DialogResult.OK,
                new FilePath(ofd.FileName));
        }

        /// <summary>
        /// Builds a filter string of alternating description and pattern entries joined by '|',
        /// with several extensions in one pattern joined by ';'. For Canvas this yields six pairs:
        /// all supported formats, Canvas, BMP, JPG, PNG and all files.
        /// </summary>
        private string getFilter(SqFileType type)
        {
            // The last arm matches All and any other value, so an unlisted enum value falls back
            // to showing all files.
            return type switch
            {
                SqFileType.Canvas =>
                    Text.Format_AllFormats + "|" +
                    "*.spcv;*.bmp;*.jpg;*.jpeg;*.png" + "|" +
                       "Canvas" + "|" +
                    "*.spcv" + "|" +
                       "BMP" + "|" +
                    "*.bmp" + "|" +
                       "JPG" + "|" +
                    "*.jpg;*.jpeg" + "|" +
                       "PNG" + "|" +
                    "*.png" + "|" +
                    Text.Format_AllFiles + "|" +
                    "*.*",

                SqFileType.CanvasOnly =>
                       "Canvas" + "|" +
                    "*.spcv" + "|" +
                    Text.Format_AllFiles + "|" +
                    "*.*",

                SqFileType.ImageOnly =>
                    Text.Format_AllFormats + "|" +
                    "*.bmp;*.jpg;*.jpeg;*.png" + "|" +
                       "BMP" + "|" +
                    "*.bmp" + "|" +
                       "JPG" +  "|" +
                    "*.jpg;*.jpeg" + "|" +
                       "PNG" + "|" +
                    "*.png" + "|" +
                    Text.Format_AllFiles + "|" +
                    "*.*",

                SqFileType.All or _ =>
                    Text.Format_AllFiles + "|" +
                    "*.*"
            };
        }
    }

    /// <summary>
    /// Save-side counterpart of WindowsOpenDialog; the filter and the entry to preselect both come
    /// from its getFilter.
    /// </summary>
    class WindowsSaveDialog : ISaveDialog
    {
        SubWindowViewModelFactory vmFactory;

        public void SetFactory(SubWindowViewModelFactory vmFactory)
        {
            this.vmFactory = vmFactory;
        }

        public SqSaveDialogResult Show(SqFileType type)
        {
            // NOTE: ダイアログ表示中はフォームに操作できないようにする
            vmFactory.CreateDialog();

            SaveFileDialog sfd = new();

            (sfd.FilterIndex, sfd.Filter) = getFilter(type);

            // On cancel the flag is false but the path is still wrapped, so the flag decides
            // whether the path means anything.
            return new SqSaveDialogResult(
                sfd.ShowDialog() == DialogResult.OK,
                new FilePath(sfd.FileName));
        }

        public SqSaveDialogResult Show(SqFileType type,
            FilePath initialPath)
        {
            // NOTE: ダイアログ表示中はフォームに操作できないようにする
            vmFactory.CreateDialog();

            SaveFileDialog sfd = new();

            (sfd.FilterIndex, sfd.Filter) = getFilter(type);

            // Presets the folder and file name from initialPath before the dialog is shown.
            sfd.InitialDirectory = initialPath.DirectoryPath;
            sfd.FileName = initialPath.FileName;

            return new SqSaveDialogResult(
                sfd.ShowDialog() == DialogResult.OK,
                new FilePath(sfd.FileName));
        }

        /// <summary>
        /// Returns the FilterIndex to preselect together with the filter string. FilterIndex counts
        /// pairs from 1 in Windows Forms, so the 3 for ImageOnly selects the third pair, PNG (BMP
        /// is 1, JPG 2, PNG 3).
        /// </summary>
        private (int, string) getFilter(SqFileType type)
        {
            // Unlike the open filter, there is no combined all-formats entry, and JPG offers only
            // *.jpg, so each entry maps to a single extension to save with.
            return type switch
            {
                SqFileType.Canvas =>
                    (0,
                     Text.Format_Canvas + "|" +
                    "*.spcv" + "|" +
                       "BMP" + "|" +
                    "*.bmp" + "|" +
                       "JPG" + "|" +
                    "*.jpg" + "|" +
                       "PNG" + "|" +
                    "*.png"
                    ),

                SqFileType.CanvasOnly =>
                    (0,
                     Text.Format_Canvas + "|" +
                    "*.spcv"
                    ),

                SqFileType.ImageOnly =>
                    (3,
                     "BMP" + "|" +
                    "*.bmp" + "|" +
                       "JPG" + "|" +
                    "*.jpg" + "|" +
                       "PNG" + "|" +
                    "*.png"
                    ),

                SqFileType.All or _ =>
                    (0,
                     Text.Format_AllFiles + "|" +
                    "*.*"
                    )
            };
        }
    }
}
