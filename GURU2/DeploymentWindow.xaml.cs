using GURU.Core.ALPACAS;
using ICSharpCode.SharpZipLib.GZip;
using System;
using GURU2.Operations;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;
using GURU2.Rendering;

/// <summary>
/// Dialog for editing Deployments
/// </summary>

namespace GURU2
{
    public partial class DeploymentWindow : Window
    {
        private int SelectedRadar = -1;
        private int SelectedDual = -1;
        private int SelectedMesonet = -1;
        private int SelectedNonmesonet = -1;
        private int SelectedPod = -1;

        private string LastSaveLocation = "";
        private string LastOpenLocation = "";

        /// <summary>
        /// Build a new DepoymentWindow and load persisted deployment
        /// </summary>
        public DeploymentWindow()
        {
            InitializeComponent();

            for (int i = 0; i < Utilities.Pulses.ProjectPulses.Count; i++)
            {
                cmbPulse.Items.Add(Utilities.Pulses.ProjectPulses[i].ToString());
            }
            // Starts on the first pulse, which is also the value used when a radar's boxes are
            // cleared.
            cmbPulse.SelectedIndex = 0;

            // The saved layout is loaded before the lists are filled, and geometry is updated
            // after, so the first display matches the stored file.
            Deployment.LoadFromFile();
            UpdateListBoxes();
            UpdateStoredDeployments();
            Deployment.UpdateGeometry();
        }

        /// <summary>
        /// Update all element and dataset listboxes
        /// </summary>
        public void UpdateListBoxes()
        {
            UpdateRadarListBox();
            UpdateDualRadarListBox();
            UpdateDualsListBox();
            UpdateMMListBox();
            UpdateNVListBox();
            UpdatePodListBox();
        }

        /// <summary>
        /// Update a textbox with the provided value, or make it blank of the value is negative infinity
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="Value"></param>
        private void ConditionalUpdate(TextBox txt, double Value)
        {
            // Negative infinity marks a value that was never set, so it shows as an empty box
            // instead of "-Infinity".
            if (!double.IsNegativeInfinity(Value)) txt.Text = Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            else txt.Text = "";
        }

        /// <summary>
        /// Set the reference value to the value (or default) provided in the text box, or negative infinity if Default isn't provided and the textbox contents can't be read
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="Value"></param>
        /// <param name="Default"></param>
        private void ConditionalRead(TextBox txt, ref double Value, double Default = double.NegativeInfinity)
        {
            // Empty text and text that cannot be parsed both fall back to Default; parsing always
            // uses the invariant culture, so a decimal comma is not accepted as a decimal point.
            if (txt.Text.Length > 0)
            {
                try
                {
                    double res = Convert.ToDouble(txt.Text, System.Globalization.CultureInfo.InvariantCulture);
                    Value = res;
                    return;
                }
                catch { }
            }
            Value = Default;
        }

        #region Radar control events

        /// <summary>
        /// Event for "Add Radar" button - instantiates a new radar and re-binds form elements to do so
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddRadar_Click(object sender, RoutedEventArgs e)
        {
            DeployedRadar NewRadar = new DeployedRadar();
            Deployment.Radars.Add(NewRadar);

            SelectedRadar = Deployment.Radars.Count - 1;

            // The boxes are cleared and then filled from the new radar while its handler is still
            // attached, so the new radar's fields are read back from those boxes.
            ClearRadarTextBoxes();
            UpdateRadarTextBoxes();

            UpdateRadarListBox();
            UpdateDualRadarListBox();
        }

        /// <summary>
        /// "Remove Radar" button's event - identifies the existing radar to remove, removes it, and re-binds form elements to the existing objects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveRadar_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedRadar == -1) return;

            Deployment.Radars.RemoveAt(SelectedRadar);

            lbRadars.SelectionChanged -= lbRadars_SelectionChanged;
            // The handler is removed while the item is removed so that the list box's own
            // selection change does not overwrite SelectedRadar before it is adjusted below.
            lbRadars.Items.RemoveAt(SelectedRadar);
            lbRadars.SelectionChanged += lbRadars_SelectionChanged;

            // When the last item was removed the selection moves back by one, and it reaches -1
            // once the list is empty.
            if (SelectedRadar >= lbRadars.Items.Count) SelectedRadar--;
            lbRadars.SelectedIndex = SelectedRadar;

            // Removing a radar may leave duals that refer to it; when any are dropped the dual
            // selection is reset because its index may no longer be valid.
            bool outcome = Deployment.RemoveOrphanDuals();
            if (outcome)
            {
                SelectedDual = -1;
                UpdateDualsListBox();
            }

            UpdateRadarTextBoxes();

            UpdateRadarListBox();
            UpdateDualRadarListBox();
        }

        /// <summary>
        /// Event for when a text box that holds radar data is changed - updates radar data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadarParameter_TextChanged(object sender, TextChangedEventArgs e)
        {
            //If the text box is changed with something selected
            if (SelectedRadar >= 0)
            {
                DeployedRadar CurrRadar = Deployment.Radars[SelectedRadar];
                CurrRadar.Name = txtRadarName.Text;
                // Heading falls back to 0 when the box is empty or unreadable, while the other
                // numbers fall back to negative infinity, which means unset.
                ConditionalRead(txtRadarHeading, ref CurrRadar.Heading, 0);
                ConditionalRead(txtRadarLat, ref CurrRadar.Latitude);
                ConditionalRead(txtRadarLon, ref CurrRadar.Longitude);
                ConditionalRead(txtRadarNyquist1, ref CurrRadar.Nyquist1);
                ConditionalRead(txtRadarNyquist2, ref CurrRadar.Nyquist2);
                ConditionalRead(txtRadarLblOffset, ref CurrRadar.LabelOffset);
                UpdateRadarListBox();
                UpdateDualRadarListBox();
            }
        }

        /// <summary>
        /// Event for when seletion in the radar list box changes - updates UI to show the text box contents for that object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbRadars_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handlers are taken off while the boxes are filled with the new radar's values,
            // so filling them is not read back as an edit to that radar.
            DetachRadarHandlers();

            SelectedRadar = lbRadars.SelectedIndex;

            UpdateRadarTextBoxes();

            AttachRadarHandlers();
        }

        /// <summary>
        /// For updating the deployment data without responding to it
        /// </summary>
        private void DetachRadarHandlers()
        {
            txtRadarDuals.TextChanged -= RadarParameter_TextChanged;
            txtRadarHeading.TextChanged -= RadarParameter_TextChanged;
            txtRadarLat.TextChanged -= RadarParameter_TextChanged;
            txtRadarLon.TextChanged -= RadarParameter_TextChanged;
            txtRadarName.TextChanged -= RadarParameter_TextChanged;
            txtRadarNyquist1.TextChanged -= RadarParameter_TextChanged;
            txtRadarNyquist2.TextChanged -= RadarParameter_TextChanged;
            txtRadarLblOffset.TextChanged -= RadarParameter_TextChanged;
            cmbPulse.SelectionChanged -= cmbPulse_SelectionChanged;
        }

        /// <summary>
        /// Update the radar text boxes to show the selected radar (or clear if needed)
        /// </summary>
        private void UpdateRadarTextBoxes()
        {
            if (SelectedRadar == -1)
            {
                ClearRadarTextBoxes();
            }
            else
            {
                DeployedRadar TargetRadar = Deployment.Radars[SelectedRadar];
                // The Duals box is cleared, and RadarParameter_TextChanged never reads it.
                txtRadarDuals.Text = "";
                ConditionalUpdate(txtRadarHeading, TargetRadar.Heading);
                ConditionalUpdate(txtRadarLat, TargetRadar.Latitude);
                ConditionalUpdate(txtRadarLon, TargetRadar.Longitude);
                ConditionalUpdate(txtRadarNyquist1, TargetRadar.Nyquist1);
                ConditionalUpdate(txtRadarNyquist2, TargetRadar.Nyquist2);
                ConditionalUpdate(txtRadarLblOffset, TargetRadar.LabelOffset);
                txtRadarName.Text = TargetRadar.Name;
                // Pulse is used as an index into the combo box, which is filled from ProjectPulses
                // in the same order.
                cmbPulse.SelectedIndex = TargetRadar.Pulse;
            }
        }

        /// <summary>
        /// Clear radar text boxes
        /// </summary>
        private void ClearRadarTextBoxes()
        {
            txtRadarDuals.Text = "";
            txtRadarHeading.Text = "";
            txtRadarLat.Text = "";
            txtRadarLon.Text = "";
            txtRadarName.Text = "";
            txtRadarNyquist1.Text = "";
            txtRadarNyquist2.Text = "";
            txtRadarLblOffset.Text = "";
            cmbPulse.SelectedIndex = 0;
        }

        /// <summary>
        /// For changing the deployment data while reflecting the changes in the user interface
        /// </summary>
        private void AttachRadarHandlers()
        {
            txtRadarDuals.TextChanged += RadarParameter_TextChanged;
            txtRadarHeading.TextChanged += RadarParameter_TextChanged;
            txtRadarLat.TextChanged += RadarParameter_TextChanged;
            txtRadarLon.TextChanged += RadarParameter_TextChanged;
            txtRadarName.TextChanged += RadarParameter_TextChanged;
            txtRadarNyquist1.TextChanged += RadarParameter_TextChanged;
            txtRadarNyquist2.TextChanged += RadarParameter_TextChanged;
            txtRadarLblOffset.TextChanged += RadarParameter_TextChanged;
            cmbPulse.SelectionChanged += cmbPulse_SelectionChanged;
        }

        /// <summary>
        /// Update the list box of radars
        /// </summary>
        private void UpdateRadarListBox()
        {
            // Rebuilding the items would raise SelectionChanged and reset SelectedRadar, so the
            // handler is removed until the previous selection is restored.
            lbRadars.SelectionChanged -= lbRadars_SelectionChanged;
            lbRadars.Items.Clear();

            foreach (DeployedRadar CurrRadar in Deployment.Radars)
            {
                string Name = CurrRadar.Name;
                // A radar with no name is listed as "Radar " plus its sequence number, for example
                // "Radar 3", so unnamed items can still be told apart.
                if (Name == "") Name = "Radar " + CurrRadar.SequenceNumber;
                lbRadars.Items.Add(Name);
            }

            if (SelectedRadar >= 0) lbRadars.SelectedIndex = SelectedRadar;

            lbRadars.SelectionChanged += lbRadars_SelectionChanged;
        }

        /// <summary>
        /// Event handler for when the pulse selection changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPulse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedRadar >= 0)
            {
                // The index in the combo box is stored as the radar's pulse.
                Deployment.Radars[SelectedRadar].Pulse = cmbPulse.SelectedIndex;
            }
        }

        /// <summary>
        /// Update the list of radars that can be combined into a Dual-Doppler region
        /// </summary>
        private void UpdateDualRadarListBox()
        {
            lbRadarsForDual.Items.Clear();
            foreach (DeployedRadar CurrRadar in Deployment.Radars)
            {
                string Name = CurrRadar.Name;
                if (Name == "") Name = "Radar " + CurrRadar.SequenceNumber;
                lbRadarsForDual.Items.Add(Name);
            }

            // In this multi-select list, setting SelectedIndex replaces the current
            // multi-selection with the single radar selected on the Radars tab.
            if (SelectedRadar >= 0) lbRadarsForDual.SelectedIndex = SelectedRadar;

        }

        /// <summary>
        /// Update dual deployment list
        /// </summary>
        private void UpdateDualsListBox()
        {
            lbDualDoppler.Items.Clear();
            foreach (DualDopplerRegion CurrDual in Deployment.Duals)
            {
                lbDualDoppler.Items.Add(CurrDual.Name);
            }

            if (SelectedDual >= 0) lbDualDoppler.SelectedIndex = SelectedDual;
        }

        /// <summary>
        /// Create a superobject out of two DeployedRadars
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateDual_Click(object sender, RoutedEventArgs e)
        {
            // A dual needs exactly two selected radars; any other count does nothing.
            if (lbRadarsForDual.SelectedItems.Count == 2)
            {
                List<int> Ints = new List<int>();
                foreach (string item in lbRadarsForDual.SelectedItems)
                {
                    // Selected items are mapped back to radars by display text, and IndexOf
                    // returns the first match, so two radars with the same displayed name both
                    // resolve to the first one.
                    Ints.Add(lbRadarsForDual.Items.IndexOf(item));
                }
                DeployedRadar Radar1 = Deployment.Radars[Ints[0]];
                DeployedRadar Radar2 = Deployment.Radars[Ints[1]];

                // Both radars have to pass isValidDual, and an equal dual already in the list is
                // not added again.
                if (Radar1.isValidDual() && Radar2.isValidDual())
                {
                    DualDopplerRegion NewDual = new DualDopplerRegion(Radar1, Radar2);
                    if (!Deployment.DualExists(NewDual))
                    {
                        Deployment.Duals.Add(NewDual);
                        UpdateDualsListBox();
                    }
                }
            }
        }

        /// <summary>
        /// Changing the selected dual changes the SelectedDual value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbDualDoppler_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedDual = lbDualDoppler.SelectedIndex;
        }

        /// <summary>
        /// Remove the selected dual from the dual listing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveDual_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDual == -1) return;

            Deployment.Duals.RemoveAt(SelectedDual);

            lbDualDoppler.Items.RemoveAt(SelectedDual);
            // After removing the last dual the selection moves back by one, and the rebuild below
            // shows it.
            if (SelectedDual >= lbDualDoppler.Items.Count) SelectedDual--;
            UpdateDualsListBox();
        }
        #endregion

        #region Mesonet Control Events

        /// <summary>
        /// Add a new mesonet and select it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddMM_Click(object sender, RoutedEventArgs e)
        {
            DeployedMesonet NewMM = new DeployedMesonet();
            Deployment.Mesonets.Add(NewMM);
            SelectedMesonet = Deployment.Mesonets.Count - 1;
            ClearMMTextBoxes();
            UpdateMMTextBoxes();
            UpdateMMListBox();
        }

        /// <summary>
        /// Remove the selected mesonet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveMM_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedMesonet == -1) return;

            Deployment.Mesonets.RemoveAt(SelectedMesonet);

            lbMM.SelectionChanged -= lbMM_SelectionChanged;
            lbMM.Items.RemoveAt(SelectedMesonet);
            lbMM.SelectionChanged += lbMM_SelectionChanged;

            // When the last mesonet was removed the selection moves back by one, and it becomes -1
            // once the list is empty.
            if (SelectedMesonet >= lbMM.Items.Count) SelectedMesonet--;
            lbMM.SelectedIndex = SelectedMesonet;


            UpdateMMTextBoxes();

            UpdateMMListBox();
        }

        /// <summary>
        /// Update all fields for selected mesonet if mesonet parameters change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MMParameters_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedMesonet >= 0)
            {
                DeployedMesonet CurrMM = Deployment.Mesonets[SelectedMesonet];
                CurrMM.Name = txtMMName.Text;
                ConditionalRead(txtMMLat, ref CurrMM.Latitude);
                ConditionalRead(txtMMLon, ref CurrMM.Longitude);
                ConditionalRead(txtMMTSLatBgn, ref CurrMM.TSBgnLat);
                ConditionalRead(txtMMTSLatEnd, ref CurrMM.TSEndLat);
                ConditionalRead(txtMMTSLonBgn, ref CurrMM.TSBgnLon);
                ConditionalRead(txtMMTSLonEnd, ref CurrMM.TSEndLon);
                ConditionalRead(txtMMLblOffset, ref CurrMM.LabelOffset);
                UpdateMMListBox();
            }
        }

        /// <summary>
        /// Update the list box of mesonets and clear/repopulate fields
        /// </summary>
        private void UpdateMMListBox()
        {
            lbMM.SelectionChanged -= lbMM_SelectionChanged;
            lbMM.Items.Clear();

            foreach (DeployedMesonet CurrMM in Deployment.Mesonets)
            {
                string Name = CurrMM.Name;
                if (Name == "") Name = "Mesonet " + CurrMM.SequenceNumber;
                lbMM.Items.Add(Name);
            }

            if (SelectedMesonet >= 0) lbMM.SelectedIndex = SelectedMesonet;

            lbMM.SelectionChanged += lbMM_SelectionChanged;
        }

        /// <summary>
        /// When the selected mesonet changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbMM_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DetachMMHandlers();

            SelectedMesonet = lbMM.SelectedIndex;
            UpdateMMTextBoxes();

            AttachMMHandlers();
        }

        /// <summary>
        /// Prevent the handlers from responding to changes in MM data
        /// </summary>
        private void DetachMMHandlers()
        {
            txtMMLat.TextChanged -= MMParameters_TextChanged;
            txtMMLon.TextChanged -= MMParameters_TextChanged;
            txtMMName.TextChanged -= MMParameters_TextChanged;
            txtMMTSLatBgn.TextChanged -= MMParameters_TextChanged;
            txtMMTSLatEnd.TextChanged -= MMParameters_TextChanged;
            txtMMTSLonBgn.TextChanged -= MMParameters_TextChanged;
            txtMMTSLonEnd.TextChanged -= MMParameters_TextChanged;
            txtMMLblOffset.TextChanged -= MMParameters_TextChanged;

            ckbIsSounding.Checked -= ckbIsSounding_Checked;
            ckbIsSounding.Unchecked -= ckbIsSounding_Checked;
        }

        /// <summary>
        /// Update the MM text boxes (clear if needed)
        /// </summary>
        private void UpdateMMTextBoxes()
        {
            if (SelectedMesonet == -1)
            {
                ClearMMTextBoxes();
            }
            else
            {
                DeployedMesonet TargetMM = Deployment.Mesonets[SelectedMesonet];
                txtMMName.Text = TargetMM.Name;
                ConditionalUpdate(txtMMLat, TargetMM.Latitude);
                ConditionalUpdate(txtMMLon, TargetMM.Longitude);
                ConditionalUpdate(txtMMTSLatBgn, TargetMM.TSBgnLat);
                ConditionalUpdate(txtMMTSLatEnd, TargetMM.TSEndLat);
                ConditionalUpdate(txtMMTSLonBgn, TargetMM.TSBgnLon);
                ConditionalUpdate(txtMMTSLonEnd, TargetMM.TSEndLon);
                ConditionalUpdate(txtMMLblOffset, TargetMM.LabelOffset);
                ckbIsSounding.IsChecked = TargetMM.isSoundingVehicle;
            }
        }

        /// <summary>
        /// Clear MM text boxes
        /// </summary>
        private void ClearMMTextBoxes()
        {
            txtMMLat.Text = "";
            txtMMLon.Text = "";
            txtMMName.Text = "";
            txtMMTSLatBgn.Text = "";
            txtMMTSLatEnd.Text = "";
            txtMMTSLonBgn.Text = "";
            txtMMTSLonEnd.Text = "";
            txtMMLblOffset.Text = "";
            ckbIsSounding.IsChecked = false;
        }

        /// <summary>
        /// Permit MM change detection
        /// </summary>
        private void AttachMMHandlers()
        {
            txtMMLat.TextChanged += MMParameters_TextChanged;
            txtMMLon.TextChanged += MMParameters_TextChanged;
            txtMMName.TextChanged += MMParameters_TextChanged;
            txtMMTSLatBgn.TextChanged += MMParameters_TextChanged;
            txtMMTSLatEnd.TextChanged += MMParameters_TextChanged;
            txtMMTSLonBgn.TextChanged += MMParameters_TextChanged;
            txtMMTSLonEnd.TextChanged += MMParameters_TextChanged;
            txtMMLblOffset.TextChanged += MMParameters_TextChanged;

            ckbIsSounding.Checked += ckbIsSounding_Checked;
            ckbIsSounding.Unchecked += ckbIsSounding_Checked;
        }

        /// <summary>
        /// Update the sounding vehicle setting of the selected mesonet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbIsSounding_Checked(object sender, RoutedEventArgs e)
        {
            // The Checked and Unchecked events both use this handler, so it copies the current
            // state of the box.
            if (SelectedMesonet >= 0) Deployment.Mesonets[SelectedMesonet].isSoundingVehicle = ckbIsSounding.IsChecked.Value;
        }

        #endregion

        #region Nonmesonet Control Events

        /// <summary>
        /// Add a nonmesonet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddNV_Click(object sender, RoutedEventArgs e)
        {
            DeployedNonmesonet NewNV = new DeployedNonmesonet();
            Deployment.Nonmesonets.Add(NewNV);
            SelectedNonmesonet = Deployment.Nonmesonets.Count - 1;
            ClearNVTextBoxes();
            UpdateNVTextBoxes();
            UpdateNVListBox();
        }

        /// <summary>
        /// Remove a nonmesonet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemoveNV_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedNonmesonet == -1) return;

            Deployment.Nonmesonets.RemoveAt(SelectedNonmesonet);

            lbNV.SelectionChanged -= lbNV_SelectionChanged;
            lbNV.Items.RemoveAt(SelectedNonmesonet);
            lbNV.SelectionChanged += lbNV_SelectionChanged;

            // When the last nonmesonet was removed the selection moves back by one, and it becomes
            // -1 once the list is empty.
            if (SelectedNonmesonet >= lbNV.Items.Count) SelectedNonmesonet--;
            lbNV.SelectedIndex = SelectedNonmesonet;

            UpdateNVTextBoxes();

            UpdateNVListBox();
        }

        /// <summary>
        /// Change boxes to update on text box change for NV
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NVParameters_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedNonmesonet >= 0)
            {
                DeployedNonmesonet CurrNV = Deployment.Nonmesonets[SelectedNonmesonet];
                CurrNV.Name = txtNVName.Text;
                ConditionalRead(txtNVLat, ref CurrNV.Latitude);
                ConditionalRead(txtNVLon, ref CurrNV.Longitude);
                ConditionalRead(txtNVLblOffset, ref CurrNV.LabelOffset);
                UpdateNVListBox();
            }
        }

        /// <summary>
        /// Update the list box of nonmesonets and clear, repopulate fields
        /// </summary>
        private void UpdateNVListBox()
        {
            lbNV.SelectionChanged -= lbNV_SelectionChanged;
            lbNV.Items.Clear();

            foreach (DeployedNonmesonet CurrNV in Deployment.Nonmesonets)
            {
                string Name = CurrNV.Name;
                if (Name == "") Name = "Nonmesonet " + CurrNV.SequenceNumber;
                lbNV.Items.Add(Name);
            }

            if (SelectedNonmesonet >= 0) lbNV.SelectedIndex = SelectedNonmesonet;

            lbNV.SelectionChanged += lbNV_SelectionChanged;
        }

        /// <summary>
        /// Handler for selection of a new nonmesonet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbNV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DetachNVHandlers();
            SelectedNonmesonet = lbNV.SelectedIndex;
            UpdateNVTextBoxes();
            AttachNVHandlers();
        }

        /// <summary>
        /// Prevent deployment settings from responding to change in NV settings
        /// </summary>
        private void DetachNVHandlers()
        {
            txtNVLat.TextChanged -= NVParameters_TextChanged;
            txtNVLon.TextChanged -= NVParameters_TextChanged;
            txtNVName.TextChanged -= NVParameters_TextChanged;
            txtNVLblOffset.TextChanged -= NVParameters_TextChanged;
            ckbIsSoundingNV.Checked -= ckbIsSoundingNV_Checked;
            ckbIsSoundingNV.Unchecked -= ckbIsSoundingNV_Checked;
        }

        /// <summary>
        /// Update the text boxes to reflect the change in the selected NV (or clear if needed)
        /// </summary>
        private void UpdateNVTextBoxes()
        {
            if (SelectedNonmesonet == -1)
            {
                ClearNVTextBoxes();
            }
            else
            {
                DeployedNonmesonet TargetNV = Deployment.Nonmesonets[SelectedNonmesonet];
                txtNVName.Text = TargetNV.Name;
                ConditionalUpdate(txtNVLat, TargetNV.Latitude);
                ConditionalUpdate(txtNVLon, TargetNV.Longitude);
                ConditionalUpdate(txtNVLblOffset, TargetNV.LabelOffset);
                ckbIsSoundingNV.IsChecked = TargetNV.isSoundingVehicle;
            }
        }

        /// <summary>
        /// Clear NV text boxes
        /// </summary>
        private void ClearNVTextBoxes()
        {
            txtNVLat.Text = "";
            txtNVLon.Text = "";
            txtNVName.Text = "";
            txtNVLblOffset.Text = "";
            ckbIsSoundingNV.IsChecked = false;
        }

        /// <summary>
        /// Permit handlers to respond to texbox changes
        /// </summary>
        private void AttachNVHandlers()
        {
            txtNVLat.TextChanged += NVParameters_TextChanged;
            txtNVLon.TextChanged += NVParameters_TextChanged;
            txtNVName.TextChanged += NVParameters_TextChanged;
            txtNVLblOffset.TextChanged += NVParameters_TextChanged;
            ckbIsSoundingNV.Checked += ckbIsSoundingNV_Checked;
            ckbIsSoundingNV.Unchecked += ckbIsSoundingNV_Checked;
        }

        /// <summary>
        /// Update the sounding vehicle setting of the selected nonmesonet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckbIsSoundingNV_Checked(object sender, RoutedEventArgs e)
        {
            // The Checked and Unchecked events both use this handler, so it copies the current
            // state of the box.
            if (SelectedNonmesonet >= 0) Deployment.Nonmesonets[SelectedNonmesonet].isSoundingVehicle = ckbIsSoundingNV.IsChecked.Value;
        }

        #endregion

        #region Pod Control Events

        /// <summary>
        /// Add a new pod and select it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddPod_Click(object sender, RoutedEventArgs e)
        {
            DeployedPod NewPod = new DeployedPod();
            Deployment.Pods.Add(NewPod);
            SelectedPod = Deployment.Pods.Count - 1;
            ClearPodTextBoxes();
            UpdatePodTextBoxes();
            UpdatePodListBox();
        }

        /// <summary>
        /// Remove the selected pod
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemovePod_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedPod == -1) return;

            Deployment.Pods.RemoveAt(SelectedPod);

            lbPods.SelectionChanged -= lbPods_SelectionChanged;
            lbPods.Items.RemoveAt(SelectedPod);
            lbPods.SelectionChanged += lbPods_SelectionChanged;

            // When the last pod was removed the selection moves back by one, and it becomes -1
            // once the list is empty.
            if (SelectedPod >= lbPods.Items.Count) SelectedPod--;
            lbPods.SelectedIndex = SelectedPod;

            UpdatePodTextBoxes();

            UpdatePodListBox();
        }

        /// <summary>
        /// Update the selected pod when its text boxes change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PodParameters_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (SelectedPod >= 0)
            {
                DeployedPod CurrPod = Deployment.Pods[SelectedPod];
                CurrPod.Name = txtPodName.Text;
                ConditionalRead(txtPodLat, ref CurrPod.Latitude);
                ConditionalRead(txtPodLon, ref CurrPod.Longitude);
                ConditionalRead(txtPodLblOffset, ref CurrPod.LabelOffset);
                UpdatePodListBox();
            }
        }

        /// <summary>
        /// Event handler for when a different pod is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbPods_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DetachPodHandlers();

            SelectedPod = lbPods.SelectedIndex;

            UpdatePodTextBoxes();

            AttachPodHandlers();
        }

        /// <summary>
        /// Update the list box of pods
        /// </summary>
        private void UpdatePodListBox()
        {
            lbPods.SelectionChanged -= lbPods_SelectionChanged;
            lbPods.Items.Clear();

            foreach (DeployedPod CurrPod in Deployment.Pods)
            {
                string Name = CurrPod.Name;
                if (Name == "") Name = "Pod " + CurrPod.SequenceNumber;
                lbPods.Items.Add(Name);
            }

            if (SelectedPod >= 0) lbPods.SelectedIndex = SelectedPod;

            lbPods.SelectionChanged += lbPods_SelectionChanged;
        }

        /// <summary>
        /// Don't allow text boxes to respond to changes in deployment structure elements
        /// </summary>
        private void DetachPodHandlers()
        {
            txtPodLat.TextChanged -= PodParameters_TextChanged;
            txtPodLon.TextChanged -= PodParameters_TextChanged;
            txtPodName.TextChanged -= PodParameters_TextChanged;
            txtPodLblOffset.TextChanged -= PodParameters_TextChanged;
        }

        /// <summary>
        /// Update pod text boxes (or clear, if needed)
        /// </summary>
        private void UpdatePodTextBoxes()
        {
            if (SelectedPod == -1)
            {
                ClearPodTextBoxes();
            }
            else
            {
                DeployedPod TargetPod = Deployment.Pods[SelectedPod];
                txtPodName.Text = TargetPod.Name;
                ConditionalUpdate(txtPodLat, TargetPod.Latitude);
                ConditionalUpdate(txtPodLon, TargetPod.Longitude);
                ConditionalUpdate(txtPodLblOffset, TargetPod.LabelOffset);
            }
        }

        /// <summary>
        /// Clear pod text boxes
        /// </summary>
        private void ClearPodTextBoxes()
        {
            txtPodLat.Text = "";
            txtPodLon.Text = "";
            txtPodName.Text = "";
            txtPodLblOffset.Text = "";
        }

        /// <summary>
        /// Restore responsiveness to form objects
        /// </summary>
        private void AttachPodHandlers()
        {
            txtPodLat.TextChanged += PodParameters_TextChanged;
            txtPodLon.TextChanged += PodParameters_TextChanged;
            txtPodName.TextChanged += PodParameters_TextChanged;
            txtPodLblOffset.TextChanged += PodParameters_TextChanged;
        }
        #endregion

        /// <summary>
        /// Hide form, update geometry and save the deployment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled and the window is only hidden, so the same instance and its
            // selection state are kept for the next time it is shown; the layout is saved on every
            // close.
            Hide();
            e.Cancel = true;
            Deployment.UpdateGeometry();
            try
            {
                Deployment.SaveToFile();
            }
            catch
            {
                MessageBox.Show("Error saving deployment layout.");
            }
        }

        /// <summary>
        /// Export the deployment to a *.depl file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            if (LastSaveLocation == "") LastSaveLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The current layout is written to Deployment.cfg first so the exported copy is up to
            // date.
            Deployment.SaveToFile();
            string ToBeCopied = Utilities.ApplicationData.Folders["Configuration"] + "Deployment.cfg";

            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.InitialDirectory = LastSaveLocation;
            // The default file name holds today's date as yyyyMMdd, so exports made on the same
            // day suggest the same name.
            dlg.FileName = "Deployment_" + DateTime.Now.ToString("yyyyMMdd") + ".depl";
            dlg.DefaultExt = "depl";
            dlg.AddExtension = true;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string FilePath = dlg.FileName;
                // Overwrite is allowed here because the save dialog is where the user confirms the
                // target.
                System.IO.File.Copy(ToBeCopied, FilePath, true);
                // Keeps the folder part of the chosen path so the next export opens in the same
                // folder; for example "C:\Data\Deployment_20240101.depl" gives "C:\Data".
                LastSaveLocation = FilePath.Substring(0,FilePath.LastIndexOf('\\'));
            }
        }

        /// <summary>
        /// Form to import deployments from *.depl files
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            if (LastOpenLocation == "") LastOpenLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.InitialDirectory = LastOpenLocation;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Import(dlg.FileName);
            }
        }

        /// <summary>
        /// Import a deployment from a .depl file and update form elements
        /// </summary>
        /// <param name="path"></param>
        private void Import(string path)
        {
            // Existing elements and selections are cleared before loading so the lists hold only
            // the imported layout and no selection index points past their new ends.
            Deployment.Radars.Clear();
            Deployment.Duals.Clear();
            Deployment.Mesonets.Clear();
            Deployment.Pods.Clear();
            Deployment.Nonmesonets.Clear();

            // SelectedNonmesonet is reset here as well, and Nonmesonets are cleared.
            SelectedNonmesonet = -1;
            SelectedRadar = -1;
            SelectedDual = -1;
            SelectedMesonet = -1;
            SelectedPod = -1;

            Deployment.LoadFromFile(path);
            UpdateNVListBox();

            UpdateRadarListBox();
            UpdateDualRadarListBox();
            UpdateDualsListBox();
            UpdateMMListBox();
            UpdatePodListBox();
        }

        /// <summary>
        /// When importing deployments from ALPACAS
        /// </summary>
        /// <param name="content"></param>
        private void ImportContent(string content)
        {
            Deployment.Radars.Clear();
            Deployment.Duals.Clear();
            Deployment.Mesonets.Clear();
            Deployment.Pods.Clear();

            SelectedRadar = -1;
            SelectedDual = -1;
            SelectedMesonet = -1;
            SelectedPod = -1;

            Deployment.Nonmesonets.Clear();
            SelectedNonmesonet = -1;
            Deployment.LoadFromFileContents(content);
            UpdateNVListBox();

            UpdateRadarListBox();
            UpdateDualRadarListBox();
            UpdateDualsListBox();
            UpdateMMListBox();
            UpdatePodListBox();
        }

        /// <summary>
        /// Close up shop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Upload a deployment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShare_Click(object sender, RoutedEventArgs e)
        {
            // Sharing does nothing unless the client is signed in.
            if (Client.Authenticated)
            {
                // The layout is saved first so the shared file reflects the current edits.
                Deployment.SaveToFile();
                List<PromptWindowInput> fields = new List<PromptWindowInput>();
                fields.Add(new PromptWindowInput("depl-name", "Deployment Name", PromptWindowInputType.Text, null));
                fields.Add(new PromptWindowInput("group", "Share to Group", PromptWindowInputType.Dropdown, Client.ChatGroupNames.ToArray()));
                DynamicPromptWindow Share = new DynamicPromptWindow("Share Deployment", fields);
                Share.ShowDialog();

                if (Share.UserAccepted)
                {
                    string DeploymentPath = Utilities.ApplicationData.Folders["Configuration"] + "Deployment.cfg";
                    string Deployment = System.IO.File.ReadAllText(DeploymentPath);
                    // ASCII encoding turns any character above 127 into '?', so the bytes sent and
                    // the hash both describe that ASCII form rather than the exact file text.
                    byte[] bytes = ASCIIEncoding.ASCII.GetBytes(Deployment);
                    MD5 md5 = MD5.Create();
                    // The bytes are turned into chars and back to bytes before hashing; each step
                    // keeps the value of every byte, so the hash is taken over the same ASCII
                    // bytes that are sent.
                    byte[] hash = md5.ComputeHash(bytes.Select(x => (char)x).ToArray().Select(x => (byte)x).ToArray());
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < hash.Length; i++)
                    {
                        sb.Append(hash[i].ToString("x2"));
                    }
                    string Hash = sb.ToString();
                    // The selected group name is looked up by its position in ChatGroupNames, and
                    // that position is used as the index into ChatGroupIDs, so the two lists have
                    // to stay in the same order.
                    int Index = Client.ChatGroupNames.IndexOf(Share.ReturnValues["group"] as string);
                    Client.ShareDeployment(GURU.Core.ALPACAS.Client.ChatGroupIDs[Index], Share.ReturnValues["depl-name"] as string, bytes, Hash);
                }
            }
        }

        /// <summary>
        /// Unselect all items in deployment lists
        /// </summary>
        public void UnselectElements()
        {
            // Each index is set only when something is selected, which avoids raising selection
            // events for lists with nothing selected.
            if (lbRadars.SelectedIndex != -1) lbRadars.SelectedIndex = -1;
            if (lbRadarsForDual.SelectedIndex != -1) lbRadarsForDual.SelectedIndex = -1;
            if (lbDualDoppler.SelectedIndex != -1) lbDualDoppler.SelectedIndex = -1;
            if (lbMM.SelectedIndex != -1) lbMM.SelectedIndex = -1;
            if (lbNV.SelectedIndex != -1) lbNV.SelectedIndex = -1;
            if (lbPods.SelectedIndex != -1) lbPods.SelectedIndex = -1;
        }

        /// <summary>
        /// Update the deployment UI when it gets focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Activated(object sender, EventArgs e)
        {
            // The lists are rebuilt every time the window is activated, so changes made to the
            // deployment elsewhere are shown.
            UpdateListBoxes();
        }

        /// <summary>
        /// Store the deployment locally
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStore_Click(object sender, RoutedEventArgs e)
        {
            Deployment.SaveToFile();
            List<PromptWindowInput> fields = new List<PromptWindowInput>();
            fields.Add(new PromptWindowInput("depl-name", "Deployment Name", PromptWindowInputType.Text, null));
            DynamicPromptWindow Local = new DynamicPromptWindow("Store Deployment", fields);
            Local.ShowDialog();
            if (Local.UserAccepted)
            {
                // The prompt is shown again until the user cancels or gives a name that is
                // non-empty, has no invalid file name characters and does not match an existing
                // .depl file in the Deployments folder, so File.Copy below never overwrites a
                // stored deployment.
                while(Local.UserAccepted && (Local.ReturnValues["depl-name"].ToString().IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || System.IO.File.Exists(Utilities.ApplicationData.Folders["Deployments"] + Local.ReturnValues["depl-name"].ToString() + ".depl") || Local.ReturnValues["depl-name"].ToString().Length == 0))
                {
                    System.Windows.MessageBox.Show("Deployment name must not be in use and must be a valid file name.");
                    Local = new DynamicPromptWindow("Store Deployment", fields);
                    Local.ShowDialog();
                }
                if(Local.UserAccepted)
                {
                    // Stores a copy of the Deployment.cfg just written, under the chosen name, in
                    // the Deployments folder.
                    System.IO.File.Copy(Utilities.ApplicationData.Folders["Configuration"] + "Deployment.cfg", Utilities.ApplicationData.Folders["Deployments"] + Local.ReturnValues["depl-name"].ToString() + ".depl");
                    UpdateStoredDeployments();
                }
            }
        }

        /// <summary>
        /// Update the listbox with stored deployments
        /// </summary>
        private void UpdateStoredDeployments()
        {
            string Folder = Utilities.ApplicationData.Folders["Deployments"];
            // Only files ending in ".depl" are listed; this matches the names that btnStore_Click
            // writes.
            string[] DeploymentPaths = Directory.GetFiles(Folder).Where(x => x.EndsWith(".depl")).ToArray();
            lbStoredDeployments.Items.Clear();
            foreach (string e in DeploymentPaths)
            {
                // The name is whatever follows the last backslash with the five characters of
                // ".depl" removed; for example "C:\Deployments\North.depl" becomes "North".
                string name = e.Substring(e.LastIndexOf('\\') + 1);
                name = name.Substring(0, name.Length - 5);
                lbStoredDeployments.Items.Add(name);
            }
        }

        /// <summary>
        /// Populate the listbox with ALPACAS deployments downloaded from ALPACAS
        /// </summary>
        public void UpdateALPACASDeployments()
        {
            lbALPACASDeployments.Items.Clear();
            foreach (KeyValuePair<Int64, string> e in Deployment.ALPACAS_Names)
            {
                lbALPACASDeployments.Items.Add(e.Value);
            }
        }

        /// <summary>
        /// Import a deployment from locally stored datasets
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUseStored_Click(object sender, RoutedEventArgs e)
        {
            if (lbStoredDeployments.SelectedIndex == -1) return;
            string Selection = lbStoredDeployments.SelectedItem.ToString();
            string Path = Utilities.ApplicationData.Folders["Deployments"] + Selection + ".depl";
            Import(Path);
            // Everything is redrawn after import so the map shows the loaded layout.
            Renderer.RerenderAll();
        }

        /// <summary>
        /// Import a deployment from ALPACAS data that has been downloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUseALPACAS_Click(object sender, RoutedEventArgs e)
        {
            if (lbALPACASDeployments.SelectedIndex == -1) return;
            // The selected row is mapped to content by position, so this assumes
            // ALPACAS_Deployments.Values and ALPACAS_Names list their entries in the same order as
            // the list box that UpdateALPACASDeployments filled.
            string Selection = Deployment.ALPACAS_Deployments.Values.ToList()[lbALPACASDeployments.SelectedIndex];
            // ImportContent clears the lists and resets the selections before loading the content.
            ImportContent(Selection);
            Renderer.RerenderAll();
        }
    }
}
