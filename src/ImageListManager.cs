using System.IO;
using System.Windows.Forms;

namespace DirectoryAnalyzer
{
    /// <summary>
    /// Keeps one shell icon per file type in the form's ImageList, which already holds the folder
    /// icon under the key "folder".
    /// </summary>
    internal sealed class ImageListManager
    {
        ImageList imageList;

        public ImageListManager(ImageList imageList)
        {
            this.imageList = imageList;
        }

        public ImageList ImageList
        {
            get { return imageList; }
        }

        /// <summary>
        /// The key of the file's type icon, added the first time the type is met. Keys start with
        /// a dot, so a file without an extension still gets a key, and no key can be "folder",
        /// which marks folders.
        /// </summary>
        public string GetKey(string path)
        {
            string strKey = "." + Path.GetExtension(path).TrimStart('.').ToLowerInvariant();

            if (!imageList.Images.ContainsKey(strKey))
                imageList.Images.Add(strKey, PInvoke.GetItemIcon(path));

            return strKey;
        }
    }
}
