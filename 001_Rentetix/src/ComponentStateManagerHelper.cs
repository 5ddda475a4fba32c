using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Espir_Properties;

namespace Rentetix
{
    class ComponentStateManagerHelper
    {
       
        /// <summary>
        /// Walks the whole control tree depth-first and returns only exact Panel and SplitterPanel
        /// instances; subclasses of Panel such as FlowLayoutPanel are skipped because the type test
        /// is by equality, not inheritance.
        /// </summary>
        public static List<Control> GetControls(Control.ControlCollection controlCollection)
        {
            List<Control> categoryPanelContainer = new List<Control>();

            foreach (Control control in controlCollection)
            {
                if (control.GetType().Equals(typeof(Panel)) || control.GetType().Equals(typeof(SplitterPanel)))
                { 
                    categoryPanelContainer.Add(control); 
                }
                // Recursion continues into every control with children, including non-panels such
                // as tab pages or group boxes, so panels nested anywhere below are still
                // collected. A panel comes before the panels nested inside it.
                if (control.Controls.Count > 0)
                {
                    categoryPanelContainer.AddRange(GetControls(control.Controls));
                }
            }
            return categoryPanelContainer;
        }


        /// <summary>
        /// This method set the state of the specified text-box to read only mode. In read-only mode, 
        /// the text of the field is displayed with a background colour gray and foreground colour black. The specified text-box
        /// cannot no longer receive any inputs in this mode.
        /// </summary>
        /// <param name="txtbx"></param>
        public static void SetTextBoxToReadOnly(TextBox txtbx)
        {
            try
            {
                //In read only mode, the text box cannot receive any inputs at all
                txtbx.ReadOnly = true;
                //Setting the background colour to Control which is Gray.
                txtbx.BackColor = System.Drawing.SystemColors.Control;
                //Forground colour to Windows Text which is black.
                txtbx.ForeColor = System.Drawing.SystemColors.WindowText;
                if (txtbx.Tag != null && txtbx.Tag.ToString() == "SAP")
                {
                    txtbx.BorderStyle = BorderStyle.FixedSingle;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method set the state of the specified masked text-box to read only mode. In read-only mode, 
        /// the text of the field is displayed with a background colour gray and foreground colour black. The specified text-box
        /// cannot no longer receive any inputs in this mode.
        /// </summary>
        /// <param name="mskbx"></param>
        public static void SetMaskedTextBoxToReadOnly(MaskedTextBox mskbx)
        {
            try
            {
                //In read only mode, the text box cannot receive any inputs at all
                mskbx.ReadOnly = true;
                //Setting the background colour to Control which is Gray.
                mskbx.BackColor = System.Drawing.SystemColors.Control;
                //Forground colour to Windows Text which is black.
                mskbx.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            catch
            {
            }
        }

        public static void SetComboBoxToReadOnly(ComboBox cmbbx)
        {
            try
            {
                //When disabled, the combo box cannot receive any inputs at all
                cmbbx.Enabled = false;
                //Setting the background colour to Control which is Gray.
                cmbbx.BackColor = System.Drawing.SystemColors.Control;
                //Forground colour to Windows Text which is black.
                cmbbx.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Despite the name, this makes a text box editable unless its name is in the locked list
        /// below. Locked fields are left untouched, so they keep whatever read-only state they
        /// already had.
        /// </summary>
        public static void SetTextBoxToRead(TextBox txtbx)
        {
            // The list is rebuilt on every call. Matching is by exact, case-sensitive control
            // Name, so renaming a designer field silently makes it editable.
            System.Collections.ArrayList txtNames = new System.Collections.ArrayList();
            // tabpageAdministration
            if (CurrentBuild.IsSupplierBuild)
            {
                txtNames.Add("txtRevisionNo");
                txtNames.Add("txtNumberOfUnits");
                txtNames.Add("txtTotSubUnits");
            }
            else
            {
                // The non-supplier build locks the same three administration fields plus two more.
                txtNames.Add("txtRevisionNo");
                txtNames.Add("txtNumberOfUnits");
                txtNames.Add("txtTotSubUnits");
                txtNames.Add("operatingTextBox");
                txtNames.Add("projectNameTextBox");
            }
            // tabPageExtendedCharacteristics
            txtNames.Add("txtSPOrgManuName");
            txtNames.Add("txtSPOrgManuPartNo");
            // tabPageEquipmentInfo
            txtNames.Add("lblClassification");
            txtNames.Add("txtEquipmentManufacturer");
            txtNames.Add("txtUserDef1");
            txtNames.Add("txtUserDef2");
            // tabPageSupplierPartInfo
            txtNames.Add("txtSPEquipManuPartNo");
            txtNames.Add("txtSpDescription");
            //tabPageTestedWarrantyInformation
            txtNames.Add("txtEquipmentSupplier");
            //tabPageSupplierOrgInfo
            txtNames.Add("txtAbrevMfcName");
            txtNames.Add("txtSPEqMfcAbbrevName");
            txtNames.Add("txtSPOrgMfcAbbrevName");
            //tabpage7Folder1
            txtNames.Add("txtBoMTitle");

            try
            {
                //if the text-box name is present in the name list, then don't set it to read mode. 
                //leave it in read-only mode.
                if (!txtNames.Contains(txtbx.Name)) 
                {
                    txtbx.ReadOnly = false;
                    txtbx.ForeColor = SystemColors.WindowText;
                    // Fields tagged "SAP" get a LemonChiffon background and a single border so
                    // ERP-bound fields stand out when editable. The tag test uses ToString, so any
                    // object whose text is "SAP" qualifies.
                    if (txtbx.Tag != null && txtbx.Tag.ToString() == "SAP")
                    {
                        txtbx.BorderStyle = BorderStyle.FixedSingle;
                        txtbx.BackColor = System.Drawing.Color.LemonChiffon;
                    }
                    else
                    {
                        txtbx.BackColor = SystemColors.Window;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike the text-box version, no names are exempt here: every masked text box becomes
        /// editable.
        /// </summary>
        public static void SetMaskedTextBoxToRead(MaskedTextBox mskbx)
        {
            try
            {
                mskbx.ReadOnly = false;
                mskbx.ForeColor = SystemColors.WindowText;
                if (mskbx.Tag != null && mskbx.Tag.ToString() == "SAP")
                {
                    mskbx.BorderStyle = BorderStyle.FixedSingle;
                    mskbx.BackColor = System.Drawing.Color.LemonChiffon;
                }
                else
                {
                    mskbx.BackColor = SystemColors.Window;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// RoleCode 1 suppresses the SAP highlight but still enables the combo box. Any other value
        /// highlights fields tagged "SAP".
        /// </summary>
        public static void SetComboBoxToRead(ComboBox cmbbx, int RoleCode)
        {
            try
            {
                // Editability for combo boxes is controlled through Enabled, matching
                // SetComboBoxToReadOnly, because ComboBox has no ReadOnly property.
                cmbbx.Enabled = true;
                if (RoleCode != 1 && cmbbx.Tag != null && cmbbx.Tag.ToString() == "SAP")
                {
                    cmbbx.BackColor = System.Drawing.Color.LemonChiffon;
                }
                else
                {
                    cmbbx.BackColor = SystemColors.Window;
                }
            }
            catch
            {
            }
        }        
    }
}
