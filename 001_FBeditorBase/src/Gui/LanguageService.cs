/*
 * Builds the list of languages and an image list of the same length on the first read of either
 * property, and keeps both for the life of the process. Each language's ImageIndex is its position
 * in the list, which is also the position of the blank image added for it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace FBeditor.Base.Gui
{
    public class Language
    {
        private readonly string name;
        private readonly string code;
        private readonly int imageIndex;

        public Language(string name, string code, int imageIndex)
        {
            this.name = name;
            this.code = code;
            this.imageIndex = imageIndex;
        }

        public string Name { get { return name; } }
        public string Code { get { return code; } }
        public int ImageIndex { get { return imageIndex; } }
    }

    /// <summary>
    /// The languages the workbench has strings in: English (the neutral resources) and each culture
    /// with a FBeditor.Base satellite beside the program.
    /// </summary>
    public static class LanguageService
    {
        private static List<Language> languages;
        private static ImageList imageList;

        public static ImageList LanguageImageList
        {
            get { Load(); return imageList; }
        }

        public static IEnumerable<Language> Languages
        {
            get { Load(); return languages; }
        }

        private static void Load()
        {
            // The lists are built once, so satellite folders added later are not picked up.
            if (languages != null)
                return;
            languages = new List<Language>();
            imageList = new ImageList();
            imageList.ImageSize = new Size(32, 32);
            List<string> codes = new List<string>();
            codes.Add("en");
            foreach (string dir in Directory.GetDirectories(FileUtility.ApplicationRootPath))
                if (File.Exists(Path.Combine(dir, "FBeditor.Base.resources.dll")))
                    codes.Add(Path.GetFileName(dir));
            foreach (string code in codes)
            {
                // flags are blank placeholders
                imageList.Images.Add(new Bitmap(32, 32));
                // The index is taken before Add, so entry n points at the n-th image added just
                // above. A folder name that is not a culture name makes CultureInfo throw out of
                // the property getter.
                languages.Add(new Language(new CultureInfo(code).NativeName, code, languages.Count));
            }
        }
    }
}
