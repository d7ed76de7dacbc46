/*
 * Builds the Windows Forms dialogs that list and edit the hydraulic entities. A list dialog and
 * every details dialog opened from it share one session scope: ListOfAll creates it, hands it to
 * the list and to each details factory, and disposes it when the list form closes.
 * DlgObjectDetails edits one object in a property grid and, on OK, lets GenericObjectView validate
 * and save it. The per-type subclasses only pick the validator, the existing objects passed for
 * validation and the details dialog their list opens. Where removal is supplied, it is a callback
 * that answers whether the object was removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CalviNor.Generic;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils;
using ComponentFactory.Krypton.Toolkit;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.UI
{
    public static class ObjectDialogs
    {
        /// <summary>The list of all the objects of a type, in a session scope of its own, whose Edit opens the object's details.</summary>
        public static Form ListOfAll<T>(Func<HydraulicStructuresDAL, IList<T>> all, Func<ISessionScope, T, Form> createDetails) where T : class
        {
            // The scope is owned by the form and lives until FormClosed, so objects loaded for the
            // list stay attached while details dialogs edit them.
            var scope = BDManagerBaseClass.Instance.NewISessionScope();
            // all runs once, here, so the list shows the objects as loaded when the form is built.
            var form = new DlgObjectList<T>(scope, all(new HydraulicStructuresDAL(scope)), x => createDetails(scope, x));
            form.FormClosed += (s, e) => scope.Dispose();
            return form;
        }
    }

    /// <summary>
    /// Edits one object in a property grid; OK validates it, saves it in the scope and commits.
    /// </summary>
    public class DlgObjectDetails<T> : GenericDetailForm where T : class
    {
        private readonly GenericObjectView<T> domainObjectOV;

        public DlgObjectDetails(ISessionScope scope, T domainObject, IList<T> domainObjects, GenericObjectView<T>.ObjectValidatorDelegate validator, bool readOnly = false)
        {
            this.scope = scope;
            DomainObject = domainObject;
            domainObjectOV = new GenericObjectView<T>(scope, domainObject, domainObjects, validator);
            // The title is the type name and the object's ToString, e.g. a Crop named Maize gives
            // "Crop Maize".
            Text = HeaderText = typeof(T).Name + " " + domainObject;
            ClientSize = new System.Drawing.Size(460, 520);
            panel1.Controls.Add(new PropertyGridControl { Dock = DockStyle.Fill, SelectedObject = domainObject });
            // EnableReadOnlyMode runs inside this base constructor, before any subclass adds its
            // own controls, so those controls have to honour readOnly themselves.
            if (readOnly) EnableReadOnlyMode(this);
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            // An empty string means the object passed and was saved; anything else is the text to
            // show.
            var message = domainObjectOV.ValidateAndSaveObject();
            if (message != string.Empty)
            {
                MessageBox.Show(message, "Invalid Field", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // DialogResult None keeps the dialog open so the user can correct the field.
                DialogResult = DialogResult.None;
            }
            else
                base.btnOK_Click(sender, e);
        }
    }

    public class DlgValleyDamedReservoirDetails : DlgObjectDetails<ValleyDamedReservoir>
    {
        /// <summary>
        /// Validation sees every stored reservoir, loaded through the dialog's scope.
        /// </summary>
        public DlgValleyDamedReservoirDetails(ISessionScope scope, ValleyDamedReservoir domainObject)
            : base(scope, domainObject, new HydraulicStructuresDAL(scope).ValleyDamedReservoir.GetAll(), ObjectValidator.ValidateValleyDamedReservoir) { }
    }

    public class DlgValleyDamedReservoir : DlgObjectList<ValleyDamedReservoir>
    {
        public DlgValleyDamedReservoir(ISessionScope scope, IList<ValleyDamedReservoir> domainObjects)
            : base(scope, domainObjects, x => new DlgValleyDamedReservoirDetails(scope, x), x =>
            {
                // Removal is refused with a message when CanRemoveReservoirFromDB says no.
                // Otherwise the reservoir is removed and committed at once, without closing the
                // scope the list still uses.
                string errorMessage;
                if (!HydraulicStructuresHandler.CanRemoveReservoirFromDB(scope, x, out errorMessage))
                {
                    MessageBoxHandler.ShowErrorMessage(errorMessage, "Remove");
                    return false;
                }
                HydraulicStructuresHandler.RemoveReservoirFromDB(scope, x);
                scope.CommitWithoutClose();
                return true;
            }) { }
    }

    /// <summary>A pumping station's details; its energy tariff is chosen from the database's tariffs, as a power plant's is.</summary>
    public class DlgPumpingStationDetails : DlgObjectDetails<PumpingStation>
    {
        public DlgPumpingStationDetails(ISessionScope scope, PumpingStation domainObject, bool readOnly)
            : base(scope, domainObject, new HydraulicStructuresDAL(scope).PumpingStation.GetAll(), ObjectValidator.ValidatePumpingStation, readOnly)
        {
            // Tariffs come from the station's own scope; Enabled follows readOnly because this
            // combo is added after EnableReadOnlyMode has run.
            var energyTariffs = new KryptonComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, Enabled = !readOnly, DataSource = new HydraulicStructuresDAL(scope).EnergyTariff.GetAll() };
            // The binding writes the picked tariff into the station's EnergyTariff, with
            // formatting turned on by the last argument.
            energyTariffs.DataBindings.Add(new Binding("SelectedItem", domainObject, "EnergyTariff", true));
            panel1.Controls.Add(energyTariffs);
            // Top-docked controls stack in reverse order of adding, so the label, added last, sits
            // above the combo, and the grid fills what is left.
            panel1.Controls.Add(new KryptonLabel { Dock = DockStyle.Top, Text = "Energy Tariff" });
        }
    }

    public class DlgPumpingStation : DlgObjectList<PumpingStation>
    {
        public DlgPumpingStation(ISessionScope scope, IList<PumpingStation> domainObjects)
            : base(scope, domainObjects, x => new DlgPumpingStationDetails(scope, x, false)) { }
    }

    public class DlgAutomaticGateDetails : DlgObjectDetails<AutomaticGate>
    {
        public DlgAutomaticGateDetails(ISessionScope scope, AutomaticGate domainObject, bool readOnly)
            : base(scope, domainObject, new HydraulicStructuresDAL(scope).AutomaticGate.GetAll(), ObjectValidator.ValidateAutomaticGate, readOnly) { }
    }

    public class DlgTurbineDetails : DlgObjectDetails<Turbine>
    {
        public DlgTurbineDetails(ISessionScope scope, Turbine domainObject)
            : base(scope, domainObject, new HydraulicStructuresDAL(scope).Turbine.GetAll(), ObjectValidator.ValidateTurbine) { }
    }

    public class DlgPowerPlant : DlgObjectList<PowerPlant>
    {
        public DlgPowerPlant(ISessionScope scope, IList<PowerPlant> domainObjects)
            : base(scope, domainObjects, x => new DlgPowerPlantDetails(scope, x)) { }
    }

    public class DlgChannelReach : DlgObjectList<ChannelReach>
    {
        public DlgChannelReach(ISessionScope scope, IList<ChannelReach> domainObjects)
            : base(scope, domainObjects, x => new DlgChannelReachDetails(scope, x)) { }
    }

    public class DlgEnergyTariffScheduleDetails : DlgObjectDetails<EnergyTariffSchedule>
    {
        public DlgEnergyTariffScheduleDetails(ISessionScope scope, EnergyTariffSchedule domainObject)
            : base(scope, domainObject, null, ObjectValidator.ValidateEnergyTariffSchedule) { }
    }

    public class DlgSubIrrigationUnitDetails : DlgObjectDetails<IrrigationUnit>
    {
        public DlgSubIrrigationUnitDetails(ISessionScope scope, IrrigationUnit domainObject)
            : base(scope, domainObject, new HydraulicStructuresDAL(scope).IrrigationUnit.GetAll(), ObjectValidator.ValidateIrrigationUnit) { }
    }

    public class DlgIrrigationUnit : DlgObjectList<IrrigationUnit>
    {
        public DlgIrrigationUnit(ISessionScope scope, IList<IrrigationUnit> domainObjects)
            : base(scope, domainObjects, x => new DlgIrrigationUnitDetails(scope, x)) { }
    }

    public class DlgCultivatedAreaDetails : DlgObjectDetails<CultivatedArea>
    {
        public DlgCultivatedAreaDetails(ISessionScope scope, CultivatedArea domainObject)
            : base(scope, domainObject, new HydraulicStructuresDAL(scope).CultivatedArea.GetAll(), ObjectValidator.ValidateCultivatedArea) { }
    }

    public class DlgCultivatedArea : DlgObjectList<CultivatedArea>
    {
        public DlgCultivatedArea(ISessionScope scope, IList<CultivatedArea> domainObjects)
            : base(scope, domainObjects, x => new DlgCultivatedAreaDetails(scope, x)) { }
    }

    public class DlgGenericWaterConsumer : DlgObjectList<GenericWaterConsumer>
    {
        public DlgGenericWaterConsumer(ISessionScope scope, IList<GenericWaterConsumer> domainObjects)
            : base(scope, domainObjects, x => new DlgGenericWaterConsumerDetails(scope, x)) { }
    }
}
