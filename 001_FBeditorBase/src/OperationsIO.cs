/*
 * Both file methods build the same serializer from the type list, so a file must be read with the
 * same types, in the same order, that it was written with. None of the methods throws. File errors
 * are logged and reported through the return value, and shared-memory errors are shown in a
 * message box over the main form.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using FBeditor.Base.Gui;
using ICSharpCode.Core;
using MemoryMappedFile = Rennofen.IO.FileMap.MemoryMappedFile;
using MapAccess = Rennofen.IO.FileMap.MapAccess;

namespace FBeditor.Base
{
    /// <summary>Reading and writing an add-in's objects as XML, and its result to the host's shared memory.</summary>
    public static class OperationsIO
    {
        private static XmlSerializer Serializer(Type[] types)
        {
            // With one type, that object is serialized as the root. With several types, an object
            // array is serialized, and those types are allowed as its items.
            return types.Length == 1 ? new XmlSerializer(types[0]) : new XmlSerializer(typeof(object[]), types);
        }

        /// <summary>The objects in the file, or null when it cannot be read.</summary>
        public static object[] ReadData(Type[] types, string path)
        {
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    object o = Serializer(types).Deserialize(reader);
                    return types.Length == 1 ? new object[] { o } : (object[])o;
                }
            }
            catch (Exception ex)
            {
                LoggingService.Error(ex);
                return null;
            }
        }

        public static bool SafeObjects(Type[] types, object[] objs, string path)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(path))
                    Serializer(types).Serialize(writer, types.Length == 1 ? objs[0] : objs);
                return true;
            }
            catch (Exception ex)
            {
                LoggingService.Error(ex);
                return false;
            }
        }

        /// <summary>Writes text (length-prefixed) at the start of the host's shared memory of that name.</summary>
        public static void SafeToMMF(string name, string text)
        {
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.Open(MapAccess.FileMapWrite, name))
                    new BinaryWriter(mmf.MapView(MapAccess.FileMapWrite, 0, 8192), Encoding.ASCII).Write(text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Workbench.MainForm, ex.Message, ResourceService.GetString("Global.ErrorText"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
