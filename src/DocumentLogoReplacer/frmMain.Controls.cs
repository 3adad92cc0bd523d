/*
 * Event handlers for the main form that act only on its own controls. The three selection handlers
 * walk every row of filesGrid and set, clear or flip its Selected flag. ResetOptions returns the
 * checkboxes, the three image-type and start/end combos, the numeric order fields, the target
 * image texts and the previews to their first or empty state. ClearImagePanel blanks the target
 * path and picture in every entry of logosFlowPanel. Dispose releases the designer components
 * before the base form.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DocumentLogoReplacer
{
    public partial class frmMain : CustomForm
    {
        private void SelectAllRows(object sender, EventArgs e)
        {
            for (int i = 0; i < filesGrid.Rows.Count; i++)
            {
                filesGrid.Rows[i].Selected = true;
            }
        }

        private void DeselectAllRows(object sender, EventArgs e)
        {
            for (int i = 0; i < filesGrid.Rows.Count; i++)
            {
                filesGrid.Rows[i].Selected = false;
            }
        }

        private void InvertRowSelection(object sender, EventArgs e)
        {
            for (int i = 0; i < filesGrid.Rows.Count; i++)
            {
                // Each row is flipped on its own, so rows selected before become unselected and
                // the rest become selected.
                filesGrid.Rows[i].Selected = !filesGrid.Rows[i].Selected;
            }
        }

        private void ResetOptions(object sender, EventArgs e)
        {
            checkHeader.Checked = false;
            checkFooter.Checked = false;
            checkBody.Checked = false;

            // Index 0 requires each combo to hold at least one item, since setting it on an empty
            // list throws.
            comboImageType.SelectedIndex = 0;
            comboImageType2.SelectedIndex = 0;
            comboImageType3.SelectedIndex = 0;

            // NumericUpDown throws if 1 lies outside a control's Minimum to Maximum range.
            numericOrder1.Value = 1;
            numericOrder2.Value = 1;
            numericOrder3.Value = 1;

            comboStartEnd.SelectedIndex = 0;
            comboStartEnd2.SelectedIndex = 0;
            comboStartEnd3.SelectedIndex = 0;

            this.cmbToImage.Text = "";
            this.cmbToImage2.Text = "";
            this.cmbToImage3.Text = "";

            this.pictureBoxToImage.Image = null;
            this.pictureBoxToImage2.Image = null;
            this.pictureBoxToImage3.Image = null;

        }

        private void ClearImagePanel(object sender, EventArgs e)
        {
            IEnumerator en = this.logosFlowPanel.Controls.GetEnumerator();

            while (en.MoveNext())
            {
                // The cast throws InvalidCastException unless every child of the panel is a
                // ucFromImageToImage.
                ucFromImageToImage filesSet = (ucFromImageToImage)en.Current;
                filesSet.ToImageFilepath = "";
                filesSet.picToImage.Image = null;
            }
        }

        /// <summary>
        /// Fits the grid's columns to the listed documents and widens each combo's drop-down list
        /// so that its longest entry shows in full.
        /// </summary>
        private void ResizeControls()
        {
            filesGrid.AutoResizeColumns();
            foreach (ComboBox combo in new ComboBox[] { cmbOutputDir, cmbToImage, cmbToImage2, cmbToImage3, cmbToImage4, cmbFromImage, comboStartEnd, comboStartEnd2, comboStartEnd3, comboImageType, comboImageType2, comboImageType3 })
            {
                foreach (object item in combo.Items)
                {
                    combo.DropDownWidth = Math.Max(combo.DropDownWidth, TextRenderer.MeasureText(item.ToString(), combo.Font).Width + SystemInformation.VerticalScrollBarWidth);
                }
            }
        }

        private void OnToolbarSeparatorClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call; base.Dispose runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
