/*
 * Toolbar user control that gives a hosting page its title label, a drop-down and a set of image
 * buttons, so the page can wire click handlers and fill the list itself. Paired boolean properties
 * set a button's Enabled flag and swap its picture to a matching enabled or disabled image in the
 * same step, keeping look and state together. The control does no work of its own on load; the
 * host sets all of its state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SelteRia.UserControl
{
    public partial class MasterFunctionControlBar1 : System.Web.UI.UserControl
    {
        /// <summary>
        /// Passes straight through to the label, so the text is kept in the label's own view state
        /// across postbacks.
        /// </summary>
        public string FunctionTitleText
        {
            get { return lblFunctionTitle.Text; }
            set { lblFunctionTitle.Text = value; }
        }


        /// <summary>
        /// Returns the list control itself, so the host adds items and reads the selection
        /// directly; the bar never fills it.
        /// </summary>
        public DropDownList DdlTopNDropDownList
        {
            get { return ddlTopN; }
        }

        /// <summary>
        /// Setting Enabled through this raw button skips the image swap done by SaveButtonEnable,
        /// leaving the enabled picture on a disabled button; use the paired property to change both
        /// together.
        /// </summary>
        public ImageButton SaveButton
        {
            get { return btnSave; }
        }

        public bool SaveButtonEnable
        {
            // The getter reads only Enabled, so it reports the button state even if the image was
            // changed some other way.
            get { return btnSave.Enabled; }
            set
            {
                btnSave.Enabled = value;
                // Branches on the value just stored, so the image always matches the flag; for
                // example, assigning false leaves Enabled false and picks the disable picture.
                if (btnSave.Enabled)
                    btnSave.ImageUrl = "~/Image/Toolbar-Save_Enable.png";
                else
                    btnSave.ImageUrl = "~/Image/Toolbar-Save_Disable.png";
            }
        }

        public ImageButton PrintButton
        {
            get { return btnPrint; }
        }

        /// <summary>
        /// Follows the same order as SaveButtonEnable: the flag is stored first, then the picture
        /// is chosen from it.
        /// </summary>
        public bool PrintButtonEnable
        {
            get { return btnPrint.Enabled; }
            set
            {
                btnPrint.Enabled = value;
                if (btnPrint.Enabled)
                    btnPrint.ImageUrl = "~/Image/Toolbar-Print_Enable.png";
                else
                    btnPrint.ImageUrl = "~/Image/Toolbar-Print_Disable.png";
            }
        }

        /// <summary>
        /// The Exit and Excel buttons have no paired enable property, so this control never changes
        /// their pictures.
        /// </summary>
        public ImageButton ExitButton
        {
            get { return btnExit; }
        }
        public ImageButton ExcelButton
        {
            get { return btnExcel; }
        }
        public ImageButton HelpButton
        {
            get { return btnHelp; }
        }

        /// <summary>
        /// These paths start with "../", so they are relative rather than rooted at the application
        /// like the Save and Print images.
        /// </summary>
        public bool HelpButtonEnable
        {
            get { return btnHelp.Enabled; }
            set
            {
                btnHelp.Enabled = value;
                if (btnHelp.Enabled)
                    btnHelp.ImageUrl = "../Image/Toolbar-Help_Enable.png";
                else
                    btnHelp.ImageUrl = "../Image/Toolbar-Help_Disable.png";
            }
        }

        public ImageButton QueryButton
        {
            get { return btnQuery; }
        }

        /// <summary>
        /// Query, Add, OK, Edit, Disable and Delete each follow the same enable-and-swap pattern;
        /// only the image file names differ.
        /// </summary>
        public bool btnQueryButtonEnable
        {
            get { return btnQuery.Enabled; }
            set
            {
                btnQuery.Enabled = value;
                if (btnQuery.Enabled)
                    btnQuery.ImageUrl = "../Images/Toolbar-Query_Enable.png";
                else
                    btnQuery.ImageUrl = "../Image/Toolbar-Query_Disable.png";
            }
        }
        /// <summary>
        /// The hide/show button has no enable property, so any change to its state or picture is
        /// left to the host.
        /// </summary>
        public ImageButton HideShowButton
        {
            get { return btnHideShow; }
        }
        public ImageButton AddButton
        {
            get { return btnAdd; }
        }

        public bool btnAddButtonEnable
        {
            get { return btnAdd.Enabled; }
            set
            {
                btnAdd.Enabled = value;
                if (btnAdd.Enabled)
                    btnAdd.ImageUrl = "../Images/Toolbar-Add_Enable.png";
                else
                    btnAdd.ImageUrl = "../Image/Toolbar-Add_Disable.png";
            }
        }
        public ImageButton OKButton
        {
            get { return btnOK; }
        }

        public bool btnOKButtonEnable
        {
            get { return btnOK.Enabled; }
            set
            {
                btnOK.Enabled = value;
                if (btnOK.Enabled)
                    btnOK.ImageUrl = "../Images/Toolbar-Excute_Enable.png";
                else
                    btnOK.ImageUrl = "../Image/Toolbar-Excute_Disable.png";
            }
        }
        public ImageButton EditButton
        {
            get { return btnEdit; }
        }

        public bool btnEditButtonEnable
        {
            get { return btnEdit.Enabled; }
            set
            {
                btnEdit.Enabled = value;
                if (btnEdit.Enabled)
                    btnEdit.ImageUrl = "../Images/Toolbar-Edit_Enable.png";
                else
                    btnEdit.ImageUrl = "../Image/Toolbar-Edit_Disable.png";
            }
        }
        public ImageButton DisableButton
        {
            get { return btnDisable; }
        }

        public bool btnDisableButtonEnable
        {
            get { return btnDisable.Enabled; }
            set
            {
                btnDisable.Enabled = value;
                if (btnDisable.Enabled)
                    btnDisable.ImageUrl = "../Images/Toolbar-Disable_Enable.png";
                else
                    btnDisable.ImageUrl = "../Image/Toolbar-Disable_Disable.png";
            }
        }
        public ImageButton DeleteButton
        {
            get { return btnDelete; }
        }

        public bool btnDeleteButtonEnable
        {
            get { return btnDelete.Enabled; }
            set
            {
                btnDelete.Enabled = value;
                if (btnDelete.Enabled)
                    btnDelete.ImageUrl = "../Images/Toolbar-Del_Enable.png";
                else
                    btnDelete.ImageUrl = "../Image/Toolbar-Del_Disable.png";
            }
        }

        /// <summary>
        /// The handler is empty, so the bar assigns nothing on load and values the host sets on a
        /// postback are not overwritten here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
