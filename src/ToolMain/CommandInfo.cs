/*
 * Describes one command for display and ribbon use: its name, command string, description, whether
 * it gets a ribbon button, and an icon kept as BMP-encoded bytes. The constructor overloads differ
 * in what is supplied, and a missing name or description is filled with the command string. A
 * supplied bitmap is encoded directly. The two overloads that take a description but no bitmap
 * load the resource icon instead, while the overload with only command and flag leaves ImageData
 * null.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace AcShowCoordinates.ToolMain
{
    class CommandInfo
    {
        #region Variables
        private string _Name;
        private string _Command;
        private string _Description;
        private bool _CreateRibbonButton;
        /// <summary>
        /// Raw BMP file bytes; null only after the two-argument constructor.
        /// </summary>
        private byte[] _ImageData;
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public string Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        /// <summary>
        /// Banner line Initialize prints at load; e.g. description "Show point" and command
        /// "SHOWPT" give -&gt; Show point: "SHOWPT".
        /// </summary>
        public string LoadMessage
        {
            get
            {
                return "-> " + _Description + ": \"" + _Command + "\"";
            }
        }
        public bool CreateRibbonButton
        {
            get
            {
                return _CreateRibbonButton;
            }
            set
            {
                _CreateRibbonButton = value;
            }
        }
        public byte[] ImageData
        {
            get
            {
                return _ImageData;
            }
            set
            {
                _ImageData = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Name and description both become the command string, and no image is set, so ImageData
        /// stays null.
        /// </summary>
        public CommandInfo(string _cmd, bool _CreateButton)
        {
            _Command = _cmd;
            _Description = _cmd;
            _Name = _cmd;
            _CreateRibbonButton = _CreateButton;
        }
        public CommandInfo(string _cmd, bool _CreateButton, Bitmap _img)
        {
            _Command = _cmd;
            _Description = _cmd;
            _Name = _cmd;
            _CreateRibbonButton = _CreateButton;
            // Saving as BMP writes a complete bitmap file into the stream, and ToArray copies all
            // its bytes regardless of the stream position.
            MemoryStream _str = new MemoryStream();
            _img.Save(_str, System.Drawing.Imaging.ImageFormat.Bmp);
            _ImageData = _str.ToArray();
        }
        public CommandInfo(string _cmd, string _beschreibung, bool _CreateButton)
        {
            _Name = _cmd;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;
            SetEmptyImage();
        }
        public CommandInfo(string _cmd, string _beschreibung, bool _CreateButton, Bitmap _img)
        {
            _Name = _cmd;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;
            MemoryStream _str = new MemoryStream();
            _img.Save(_str, System.Drawing.Imaging.ImageFormat.Bmp);
            _ImageData = _str.ToArray();
        }
        /// <summary>
        /// Only this overload and the next let the name differ from the command string.
        /// </summary>
        public CommandInfo(string _cmd, string _beschreibung, string _name, bool _CreateButton)
        {
            _Name = _name;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;
            SetEmptyImage();
        }
        public CommandInfo(string _cmd, string _beschreibung, string _name, bool _CreateButton, Bitmap _img)
        {
            _Name = _name;
            _Command = _cmd;
            _Description = _beschreibung;
            _CreateRibbonButton = _CreateButton;
            MemoryStream _str = new MemoryStream();
            _img.Save(_str, System.Drawing.Imaging.ImageFormat.Bmp);
            _ImageData = _str.ToArray();
        }
        #endregion

        private void SetEmptyImage()
        {
            // Falls back to the icon embedded in the project resources as cmdIcon.
            Bitmap _img = global::AcShowCoordinates.Properties.Resources.cmdIcon;
            MemoryStream _str = new MemoryStream();
            _img.Save(_str, System.Drawing.Imaging.ImageFormat.Bmp);
            _ImageData = _str.ToArray();
        }
    }
}
