/*
 * Shows the picked origin and rotation read-only and records the chosen drawing units back into
 * the CoordSysZup it was given. The caller's object is changed in place on OK, so
 * CmdCoordSysExport reads the units straight from its own reference after the modal dialog closes.
 */
using System;
using System.Windows.Forms;

namespace AcRVTDWGCoordsSyncAcadClient
{
    public partial class FrmUnits : Form
    {
        private CmdCoordSysExport _cmd;

        private AcRVTDWGDataFormats.CoordSysZup _cs;

        /// <summary>
        /// Parameterless constructor used only for building the layout; it leaves _cmd and _cs
        /// null.
        /// </summary>
        private FrmUnits()
        {
            InitializeComponent();
        }

        public FrmUnits(CmdCoordSysExport cmd, AcRVTDWGDataFormats.CoordSysZup cs)
        {
            _cmd = cmd;
            _cs = cs;

            InitializeComponent();

            // Rotation is stored in radians and shown in degrees with four decimals, e.g. 3π/2
            // shows as 270.0000.
            TxtCoords.Text =
                string.Format(
                    "Origin:\r\n\tX = {0}\r\n\tY = {1}\r\n\tZ = {2}\r\n\r\nRotation in XY Plane:\r\n\t{3} (degrees)",
                    _cs.OriginX.ToString("F4"),
                    _cs.OriginY.ToString("F4"),
                    _cs.OriginZ.ToString("F4"),
                    (_cs.RotationInXYPlane * 180.0 / Math.PI).ToString("F4"));
        }

        /// <summary>
        /// If no radio button is checked, Units keeps its earlier value. RadM starts checked.
        /// </summary>
        private void SetCoordSysZupUnitsFromUI()
        {
            if (RadMM.Checked)
            {
                _cs.Units = AcRVTDWGDataFormats.CoordSysUnits.MM;
            }
            else if (RadCM.Checked)
            {
                _cs.Units = AcRVTDWGDataFormats.CoordSysUnits.CM;
            }
            else if (RadM.Checked)
            {
                _cs.Units = AcRVTDWGDataFormats.CoordSysUnits.M;
            }
            else if (RadFT.Checked)
            {
                _cs.Units = AcRVTDWGDataFormats.CoordSysUnits.FT;
            }
            else if (RadIN.Checked)
            {
                _cs.Units = AcRVTDWGDataFormats.CoordSysUnits.IN;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            SetCoordSysZupUnitsFromUI();
            // DialogResult must be OK here, because the caller saves only on that result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
