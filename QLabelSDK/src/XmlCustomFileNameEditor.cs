/*
 * Supplies a property-grid file-name editor whose open-file dialog is titled for image selection
 * and filters for jpg, bmp, tiff, gif, png or all files.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace QLabelSDK
{
	class XmlCustomFileNameEditor : FileNameEditor
	{
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);
			openFileDialog.Filter =
				"jpg files (*.jpg)|*.jpg|bmp files (*.bmp)|*.bmp|" +
				"tiff files (*.tiff)|*.tiff|gif files (*.gif)|*.gif|" +
				 @"png files (*.png)|*.png|" +
				"All files (*.*)|*.*";
			openFileDialog.Title = "Select Image File";
		}

	}

}
