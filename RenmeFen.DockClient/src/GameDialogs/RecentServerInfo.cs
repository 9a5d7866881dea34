/*
 * Holds one remembered server's connection details for XML serialization, keeping the password as
 * plain text in memory but writing only a Base64, DPAPI-protected form. Setting Password encrypts
 * into EncryptedPassword when SavePassword is true, and setting EncryptedPassword, as
 * XmlSerializer does on load, decrypts back into Password. Both directions use Host as extra
 * entropy, so SavePassword and Host must be set before Password.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.GameDialogs
{
    /// <summary>
    /// Details about one server in the history list.
    /// This is also used to serialise for the connect dialogue.
    /// </summary>
    public class RecentServerInfo
    {
        [XmlAttribute]
        public int Port { get; set; }

        [XmlAttribute]
        [DefaultValue(false)]
        public bool SavePassword { get; set; }

        private string _Password = "";

        private string _EncryptedPassword = "";

        [XmlIgnore]
        [DefaultValue("")]
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                this._Password = value;
                // Clearing first means that SavePassword being off, a blank password or a failed
                // encryption leaves nothing stored.
                this._EncryptedPassword = "";
                if (this.SavePassword)
                {
                    if (!string.IsNullOrWhiteSpace(this._Password))
                    {
                        byte[] encrypted;
                        try
                        {
                            byte[] plainBytes = Encoding.UTF8.GetBytes(this._Password);
                            // Host as entropy ties the ciphertext to this entry, so changing Host
                            // afterwards makes later decryption fail.
                            byte[] additionalEntropy = Encoding.UTF8.GetBytes(this.Host ?? Program.Name);
                            encrypted = ProtectedData.Protect(plainBytes, additionalEntropy, DataProtectionScope.CurrentUser);
                        }
                        catch
                        {
                            // The password stays usable in memory but is not saved.
                            return;
                        }
                        this._EncryptedPassword = Convert.ToBase64String(encrypted);
                    }

                }
            }
        }

        [XmlElement("Password")]
        [DefaultValue("")]
        public string EncryptedPassword
        {
            get
            {
                return this._EncryptedPassword;
            }
            set
            {
                this._EncryptedPassword = value;
                this._Password = "";
                // XmlSerializer reads attributes such as Host before elements, so the entropy here
                // matches the one used when encrypting.
                if (!string.IsNullOrWhiteSpace(this._EncryptedPassword))
                {
                    byte[] decrypted;
                    try
                    {
                        byte[] encrypted = Convert.FromBase64String(this._EncryptedPassword);
                        byte[] additionalEntropy = Encoding.UTF8.GetBytes(this.Host ?? Program.Name);
                        decrypted = ProtectedData.Unprotect(encrypted, additionalEntropy, DataProtectionScope.CurrentUser);
                    }
                    catch
                    {
                        // Bad Base64, a blob from another Windows user or a changed Host ends here
                        // and leaves Password empty.
                        return;
                    }
                    this._Password = Encoding.UTF8.GetString(decrypted);
                }
            }
        }

        [XmlAttribute]
        [DefaultValue("")]
        public string Description { get; set; } = string.Empty;

        [XmlAttribute]
        public string Host { get; set; } = string.Empty;

        [XmlAttribute]
        [DefaultValue("")]
        public string UserName { get; set; } = string.Empty;
    }
}
