/*
 * Shows each printer and chain pair from MyUtils.chainsWithoutPlugin as a grid row with an Add
 * checkbox. Clicking Add copies the checked pairs into MyUtils.chainsToAdd and returns
 * DialogResult.OK, and AddPlugin_ToSelectedChains then reads that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AddOverlayPlugin
{
    public partial class InstallEDocPlugin_Form : Form
    {
        public InstallEDocPlugin_Form()
        {
            InitializeComponent();
        }

        private void InstallEDocPlugin_Form_Load(object sender, EventArgs e)
        {
            this.Text = AddOverlayPlugin.Properties.Resources.pluginTitle;

            foreach ( PCItem pcItem in MyUtils.chainsWithoutPlugin.List )
            {
                // Rows.Add returns the index of the new row, which is used to fetch it.
                DataGridViewRow dgr = dgvPrintersChains.Rows[dgvPrintersChains.Rows.Add()];
                dgr.Cells[0].Value = pcItem.printer;
                dgr.Cells[1].Value = pcItem.chain;
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            foreach ( DataGridViewRow dgvr in dgvPrintersChains.Rows )
            {
                bool bAdd = true;

                // A box the user never touched holds null, which counts as not selected.
                if ( dgvr.Cells[2].Value == null || !(bool)dgvr.Cells[2].Value )
                    bAdd = false;

                if ( bAdd )
                {
                    PCItem pcItem = new PCItem();
                    pcItem.printer = (string)dgvr.Cells[0].Value;
                    pcItem.chain = (string)dgvr.Cells[1].Value;

                    MyUtils.chainsToAdd.Add(pcItem);
                }
            }

            DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The grid is set to EditProgrammatically, so clicking a checkbox does not toggle it on
        /// its own; this handler flips the value, treating null as false. Header clicks report
        /// RowIndex -1 and are ignored.
        /// </summary>
        private void dgvPrintersChains_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if ( e.RowIndex < 0 ) return;

            DataGridViewRow dgvr = dgvPrintersChains.Rows[e.RowIndex];
            if ( e.ColumnIndex == 2 )
            {
                bool bChecked = true;
                if ( dgvr.Cells[2].Value == null )
                    bChecked = false;
                else
                    bChecked = (bool)dgvr.Cells[2].Value;

                dgvr.Cells[2].Value = !bChecked;
            }
        }
    }
}
