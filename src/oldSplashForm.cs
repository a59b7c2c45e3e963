/*
 * Borderless, always-on-top 384×216 window kept out of the taskbar and centred on screen. A
 * stretched splash image fills it when the resource is found.
 */
using SpriteEditor.Resources;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor {
    internal class oldSplashForm : Form {
        PictureBox pictureBox;

        /// <summary>
        /// Ratio of the form's DPI to 96, so at 144 DPI it is 1.5.
        /// </summary>
        public float DpiScale => DeviceDpi / 96f;

        public oldSplashForm() {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;// このウィンドウをメイン画面の真ん中に持ってくる
            TopMost = true;
            ClientSize = new Size(384, 216);

            pictureBox = new PictureBox();
            pictureBox.Size = ClientSize;
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;// 渡されたImageオブジェクトの大きさを変える
            var img = Resources.GetImage("images.splash.png");
            // Without the resource, the picture box simply stays empty.
            if(img != null) {
                pictureBox.Image = img.Bitmap;
            }
            Controls.Add(pictureBox);
        }
    }
}
