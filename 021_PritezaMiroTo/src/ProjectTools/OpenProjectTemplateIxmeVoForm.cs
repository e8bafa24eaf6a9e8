/*
 * Loads a project template XML file and shows its project fields, plus counts of its tile,
 * sanitary and material article references, in text boxes. LoadData also pulls a service URL and
 * credentials into properties. A Base64 "login:password" token, when present, overrides separate
 * login and password elements. Each LoadData call resets those properties, so they are only
 * meaningful after a load. Instance lazily creates one shared form and returns it on later calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Priteza.Framework.UI;
using Priteza.MiroTo.Properties;
using System.Xml.XPath;

namespace Priteza.MiroTo.ProjectTools
{
    public class OpenProjectTemplateIxmeVoForm : StandardDialog
    {
        /// <summary>
        /// The field is public and writable. Setting it to null makes the next Instance access
        /// build a new form.
        /// </summary>
        public static OpenProjectTemplateIxmeVoForm m_instance;

        /// <summary>
        /// The same form object is returned on every later call. Values that one LoadData leaves in
        /// its boxes stay there until the next LoadData.
        /// </summary>
        public static OpenProjectTemplateIxmeVoForm Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new OpenProjectTemplateIxmeVoForm();
                }
                return m_instance;
            }
        }

        public string TemplatePath { get; set; }

        /// <summary>
        /// Set by LoadData; it is null before the first load and after any load whose URL element
        /// is missing.
        /// </summary>
        public string ProjectTemplateUrl { get; set; }
        public string ProjectTemplateLogin { get; set; }
        public string ProjectTemplatePassword { get; set; }

        /// <summary>
        /// "//priteza/" matches a priteza element at any depth, and the first match is used. A
        /// missing required element makes .Value throw NullReferenceException before any box is
        /// filled.
        /// </summary>
        internal void LoadData(string templatePath)
        {
            var xDocument = XDocument.Load(templatePath);
            string root = "//priteza/";

            string projectId = xDocument.XPathSelectElement(root + "ProjectId").Value;
            // ProjectGuid, RoomTypeRef and ProjectStyle are not displayed, but each must still
            // exist: a missing one throws just like a displayed field.
            string projectGuid = xDocument.XPathSelectElement(root + "ProjectGuid").Value;
            string customer = xDocument.XPathSelectElement(root + "Customer").Value;
            string roomType = xDocument.XPathSelectElement(root + "RoomType").Value;
            string roomTypeRef = xDocument.XPathSelectElement(root + "RoomTypeRef").Value;
            string roomId = xDocument.XPathSelectElement(root + "RoomId").Value;
            string author = xDocument.XPathSelectElement(root + "Author").Value;
            string projectStyle = xDocument.XPathSelectElement(root + "ProjectStyle").Value;

            // These paths yield one element per ArticleRef under any row, so the counts are
            // references, not rows. A row with two ArticleRef children adds 2, and one with none
            // adds 0. A missing list yields an empty sequence and shows 0 rather than throwing.
            var tileRows = xDocument.XPathSelectElements(root + "TileArticles/row/ArticleRef");
            var saniRows = xDocument.XPathSelectElements(root + "SaniArticles/row/ArticleRef");
            var materialRows = xDocument.XPathSelectElements(root + "MaterialArticles/row/ArticleRef");

            // The boxes are written only after every required lookup has succeeded, so a load that
            // throws leaves them all unchanged.
            m_textBoxProjectID.Text = projectId;
            m_textBoxCustomer.Text = customer;
            m_textBoxRoomType.Text = roomType;
            m_textBoxRoomId.Text = roomId;
            m_textBoxAuthor.Text = author;

            m_textBoxTileArticles.Text = tileRows.Count().ToString();
            m_textBoxSaniArticles.Text = saniRows.Count().ToString();
            m_textBoxMaterialArticles.Text = materialRows.Count().ToString();

            // ProjectTemplateUrl is required here: if it is absent the exception is swallowed and
            // all three service properties stay null.
            ProjectTemplateUrl = null;
            ProjectTemplateLogin = null;
            ProjectTemplatePassword = null;
            try
            {

                ProjectTemplateUrl = xDocument.XPathSelectElement(root + "ProjectTemplateUrl").Value;
                // Login and password are optional: the null-conditional leaves them null when
                // their elements are absent.
                ProjectTemplateLogin = xDocument.XPathSelectElement(root + "ProjectTemplateLogin")?.Value;
                ProjectTemplatePassword = xDocument.XPathSelectElement(root + "ProjectTemplatePassword")?.Value;

                // A present token takes precedence: its decoded parts overwrite the login and
                // password just read from the separate elements.
                var projectTemplateToken = xDocument.XPathSelectElement(root + "ProjectTemplateToken");
                if (projectTemplateToken == null)
                {
                    return;
                }

                // A token that is not valid Base64 makes FromBase64String throw. The catch absorbs
                // it, keeping the URL and the element-based login and password.
                var decode = Base64Decode(projectTemplateToken.Value);
                char separator = ':';

                // The split is on every colon, so the decoded text must contain exactly one.
                // "user:pw" gives 2 parts and is used; "user" or "a:b:c" gives 1 or 3 parts, and
                // the method returns with the element values kept.
                var loginWithPassword = decode.Split(new[] { separator });
                if (loginWithPassword.Length != 2)
                {
                    return;
                }

                ProjectTemplateLogin = loginWithPassword[0];
                ProjectTemplatePassword = loginWithPassword[1];
            }
            catch
            {
            }

        }

        /// <summary>
        /// Decodes standard Base64 and reads the bytes as UTF-8. Invalid Base64 throws
        /// FormatException. Being public and static, it needs no form instance.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);

            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

        #region Private Member Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox m_textBoxProjectID;
        private System.Windows.Forms.Label m_labelProjectID;
        private System.Windows.Forms.TextBox m_textBoxCustomer;
        private System.Windows.Forms.Label m_labelCustomer;
        private System.Windows.Forms.TextBox m_textBoxRoomType;
        private System.Windows.Forms.Label m_labelRoomType;
        private System.Windows.Forms.TextBox m_textBoxRoomId;
        private System.Windows.Forms.Label m_labelRoomId;
        private System.Windows.Forms.Label m_labelTileArticles;
        private System.Windows.Forms.TextBox m_textBoxTileArticles;
        private System.Windows.Forms.Label m_labelSaniArticles;
        private System.Windows.Forms.TextBox m_textBoxSaniArticles;
        private System.Windows.Forms.Label m_labelMaterialArticles;
        private System.Windows.Forms.TextBox m_textBoxMaterialArticles;
        private System.Windows.Forms.TextBox m_textBoxAuthor;
        private System.Windows.Forms.Label m_labelAuthor;
        private PictureBox m_pictureBoxLogo;

        #endregion Private Member Variables

        #region Constructors

        public OpenProjectTemplateIxmeVoForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenProjectTemplateIxmeVoForm));
            this.m_textBoxProjectID = new System.Windows.Forms.TextBox();
            this.m_labelProjectID = new System.Windows.Forms.Label();
            this.m_textBoxCustomer = new System.Windows.Forms.TextBox();
            this.m_labelCustomer = new System.Windows.Forms.Label();
            this.m_textBoxRoomType = new System.Windows.Forms.TextBox();
            this.m_labelRoomType = new System.Windows.Forms.Label();
            this.m_textBoxRoomId = new System.Windows.Forms.TextBox();
            this.m_labelRoomId = new System.Windows.Forms.Label();
            this.m_labelTileArticles = new System.Windows.Forms.Label();
            this.m_textBoxTileArticles = new System.Windows.Forms.TextBox();
            this.m_labelSaniArticles = new System.Windows.Forms.Label();
            this.m_textBoxSaniArticles = new System.Windows.Forms.TextBox();
            this.m_labelMaterialArticles = new System.Windows.Forms.Label();
            this.m_textBoxMaterialArticles = new System.Windows.Forms.TextBox();
            this.m_textBoxAuthor = new System.Windows.Forms.TextBox();
            this.m_labelAuthor = new System.Windows.Forms.Label();
            this.m_pictureBoxLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // m_textBoxProjectID
            // 
            this.m_textBoxProjectID.Location = new System.Drawing.Point(16, 40);
            this.m_textBoxProjectID.Name = "m_textBoxProjectID";
            this.m_textBoxProjectID.Size = new System.Drawing.Size(262, 20);
            this.m_textBoxProjectID.TabIndex = 1;
            // 
            // m_labelProjectID
            // 
            this.m_labelProjectID.AutoSize = true;
            this.m_labelProjectID.Location = new System.Drawing.Point(16, 21);
            this.m_labelProjectID.Name = "m_labelProjectID";
            this.m_labelProjectID.Size = new System.Drawing.Size(152, 13);
            this.m_labelProjectID.TabIndex = 0;
            this.m_labelProjectID.Text = "№БП Комплексная продажа";
            // 
            // m_textBoxCustomer
            // 
            this.m_textBoxCustomer.Location = new System.Drawing.Point(15, 106);
            this.m_textBoxCustomer.Name = "m_textBoxCustomer";
            this.m_textBoxCustomer.Size = new System.Drawing.Size(263, 20);
            this.m_textBoxCustomer.TabIndex = 3;
            // 
            // m_labelCustomer
            // 
            this.m_labelCustomer.AutoSize = true;
            this.m_labelCustomer.Location = new System.Drawing.Point(16, 87);
            this.m_labelCustomer.Name = "m_labelCustomer";
            this.m_labelCustomer.Size = new System.Drawing.Size(43, 13);
            this.m_labelCustomer.TabIndex = 2;
            this.m_labelCustomer.Text = "Клиент";
            // 
            // m_textBoxRoomType
            // 
            this.m_textBoxRoomType.Location = new System.Drawing.Point(15, 209);
            this.m_textBoxRoomType.Name = "m_textBoxRoomType";
            this.m_textBoxRoomType.Size = new System.Drawing.Size(263, 20);
            this.m_textBoxRoomType.TabIndex = 8;
            // 
            // m_labelRoomType
            // 
            this.m_labelRoomType.AutoSize = true;
            this.m_labelRoomType.Location = new System.Drawing.Point(16, 190);
            this.m_labelRoomType.Name = "m_labelRoomType";
            this.m_labelRoomType.Size = new System.Drawing.Size(88, 13);
            this.m_labelRoomType.TabIndex = 6;
            this.m_labelRoomType.Text = "Тип помещения";
            // 
            // m_textBoxRoomId
            // 
            this.m_textBoxRoomId.Location = new System.Drawing.Point(307, 209);
            this.m_textBoxRoomId.Name = "m_textBoxRoomId";
            this.m_textBoxRoomId.Size = new System.Drawing.Size(237, 20);
            this.m_textBoxRoomId.TabIndex = 9;
            // 
            // m_labelRoomId
            // 
            this.m_labelRoomId.AutoSize = true;
            this.m_labelRoomId.Location = new System.Drawing.Point(308, 190);
            this.m_labelRoomId.Name = "m_labelRoomId";
            this.m_labelRoomId.Size = new System.Drawing.Size(82, 13);
            this.m_labelRoomId.TabIndex = 7;
            this.m_labelRoomId.Text = "№ Помещения";
            // 
            // m_labelTileArticles
            // 
            this.m_labelTileArticles.AutoSize = true;
            this.m_labelTileArticles.Location = new System.Drawing.Point(16, 260);
            this.m_labelTileArticles.Name = "m_labelTileArticles";
            this.m_labelTileArticles.Size = new System.Drawing.Size(94, 13);
            this.m_labelTileArticles.TabIndex = 10;
            this.m_labelTileArticles.Text = "Артикулы плитки";
            // 
            // m_textBoxTileArticles
            // 
            this.m_textBoxTileArticles.Location = new System.Drawing.Point(15, 279);
            this.m_textBoxTileArticles.Name = "m_textBoxTileArticles";
            this.m_textBoxTileArticles.Size = new System.Drawing.Size(153, 20);
            this.m_textBoxTileArticles.TabIndex = 13;
            // 
            // m_labelSaniArticles
            // 
            this.m_labelSaniArticles.AutoSize = true;
            this.m_labelSaniArticles.Location = new System.Drawing.Point(184, 260);
            this.m_labelSaniArticles.Name = "m_labelSaniArticles";
            this.m_labelSaniArticles.Size = new System.Drawing.Size(117, 13);
            this.m_labelSaniArticles.TabIndex = 11;
            this.m_labelSaniArticles.Text = "Артикулы сантехники";
            // 
            // m_textBoxSaniArticles
            // 
            this.m_textBoxSaniArticles.Location = new System.Drawing.Point(187, 279);
            this.m_textBoxSaniArticles.Name = "m_textBoxSaniArticles";
            this.m_textBoxSaniArticles.Size = new System.Drawing.Size(171, 20);
            this.m_textBoxSaniArticles.TabIndex = 14;
            // 
            // m_labelMaterialArticles
            // 
            this.m_labelMaterialArticles.AutoSize = true;
            this.m_labelMaterialArticles.Location = new System.Drawing.Point(375, 260);
            this.m_labelMaterialArticles.Name = "m_labelMaterialArticles";
            this.m_labelMaterialArticles.Size = new System.Drawing.Size(91, 13);
            this.m_labelMaterialArticles.TabIndex = 12;
            this.m_labelMaterialArticles.Text = "Артикулы cмеси";
            // 
            // m_textBoxMaterialArticles
            // 
            this.m_textBoxMaterialArticles.Location = new System.Drawing.Point(378, 279);
            this.m_textBoxMaterialArticles.Name = "m_textBoxMaterialArticles";
            this.m_textBoxMaterialArticles.Size = new System.Drawing.Size(166, 20);
            this.m_textBoxMaterialArticles.TabIndex = 15;
            // 
            // m_textBoxAuthor
            // 
            this.m_textBoxAuthor.Location = new System.Drawing.Point(15, 157);
            this.m_textBoxAuthor.Name = "m_textBoxAuthor";
            this.m_textBoxAuthor.Size = new System.Drawing.Size(263, 20);
            this.m_textBoxAuthor.TabIndex = 5;
            // 
            // m_labelAuthor
            // 
            this.m_labelAuthor.AutoSize = true;
            this.m_labelAuthor.Location = new System.Drawing.Point(16, 138);
            this.m_labelAuthor.Name = "m_labelAuthor";
            this.m_labelAuthor.Size = new System.Drawing.Size(58, 13);
            this.m_labelAuthor.TabIndex = 4;
            this.m_labelAuthor.Text = "Дизайнер";
            // 
            // m_pictureBoxLogo
            // 
            this.m_pictureBoxLogo.Image = global::Priteza.MiroTo.Properties.Resources.BauLogo2;
            this.m_pictureBoxLogo.Location = new System.Drawing.Point(321, 24);
            this.m_pictureBoxLogo.Name = "m_pictureBoxLogo";
            this.m_pictureBoxLogo.Size = new System.Drawing.Size(205, 136);
            this.m_pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxLogo.TabIndex = 15;
            this.m_pictureBoxLogo.TabStop = false;
            // 
            // OpenProjectTemplateIxmeVoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 411);
            this.Controls.Add(this.m_pictureBoxLogo);
            this.Controls.Add(this.m_labelMaterialArticles);
            this.Controls.Add(this.m_textBoxMaterialArticles);
            this.Controls.Add(this.m_labelSaniArticles);
            this.Controls.Add(this.m_textBoxSaniArticles);
            this.Controls.Add(this.m_labelTileArticles);
            this.Controls.Add(this.m_textBoxTileArticles);
            this.Controls.Add(this.m_labelRoomId);
            this.Controls.Add(this.m_labelRoomType);
            this.Controls.Add(this.m_labelAuthor);
            this.Controls.Add(this.m_labelCustomer);
            this.Controls.Add(this.m_textBoxRoomId);
            this.Controls.Add(this.m_textBoxRoomType);
            this.Controls.Add(this.m_textBoxAuthor);
            this.Controls.Add(this.m_textBoxCustomer);
            this.Controls.Add(this.m_labelProjectID);
            this.Controls.Add(this.m_textBoxProjectID);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OpenProjectTemplateIxmeVoForm";
            this.Text = "Создание проекта IxmeVo процесса \"Комплексная продажа\"";
            this.Controls.SetChildIndex(this.m_textBoxProjectID, 0);
            this.Controls.SetChildIndex(this.m_labelProjectID, 0);
            this.Controls.SetChildIndex(this.m_textBoxCustomer, 0);
            this.Controls.SetChildIndex(this.m_textBoxAuthor, 0);
            this.Controls.SetChildIndex(this.m_textBoxRoomType, 0);
            this.Controls.SetChildIndex(this.m_textBoxRoomId, 0);
            this.Controls.SetChildIndex(this.m_labelCustomer, 0);
            this.Controls.SetChildIndex(this.m_labelAuthor, 0);
            this.Controls.SetChildIndex(this.m_labelRoomType, 0);
            this.Controls.SetChildIndex(this.m_labelRoomId, 0);
            this.Controls.SetChildIndex(this.m_textBoxTileArticles, 0);
            this.Controls.SetChildIndex(this.m_labelTileArticles, 0);
            this.Controls.SetChildIndex(this.m_textBoxSaniArticles, 0);
            this.Controls.SetChildIndex(this.m_labelSaniArticles, 0);
            this.Controls.SetChildIndex(this.m_textBoxMaterialArticles, 0);
            this.Controls.SetChildIndex(this.m_labelMaterialArticles, 0);
            this.Controls.SetChildIndex(this.m_pictureBoxLogo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form Designer generated code

        #endregion Private Methods
    }
}
