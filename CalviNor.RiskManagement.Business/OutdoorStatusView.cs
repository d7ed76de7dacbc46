/*
 * Holds a display snapshot of one outdoor unit's state: its name, location, risk level, battery,
 * GSM signal, door state, operational and automatic update flags, description and last update
 * time. The second constructor fills most of these from an OutdoorStatus and the Outdoor and
 * RiskLevel it refers to. The empty constructor leaves every value at its default, so callers can
 * fill properties one by one.
 */
using System;
using GeoAPI.Geometries;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.Business
{
   public class OutdoorStatusView
   {
	  #region Current Risk
	  private string _outdoorName;

	  public string OutdoorName
	  {
		 get {   return _outdoorName;   }
		 set {   _outdoorName = value;   }
	  }

	  private IPoint _currentLocation;

	  public IPoint CurrentLocation
	  {
		 get {   return _currentLocation;   }
		 set {   _currentLocation = value;   }
	  }

	  private string _currentRiskLevelName;

	  public string CurrentRiskLevelName
	  {
		 get {   return _currentRiskLevelName;   }
		 set {   _currentRiskLevelName = value;   }
	  }

	  private int _currentRiskLevelNumber;

	  public int CurrentRiskLevelNumber
	  {
		 get {   return _currentRiskLevelNumber;   }
		 set {   _currentRiskLevelNumber = value;   }
	  }

	  private double _currentBattery;
	  public double CurrentBattery
	  {
		 get {   return _currentBattery;   }
		 set {   _currentBattery = value;   }
	  }

	  private double _currentGSMSignal;

	  public double CurrentGSMSignal
	  {
		 get {   return _currentGSMSignal;   }
		 set {   _currentGSMSignal = value;   }
	  }

	  private bool _currentDoorState;

	  public bool CurrentDoorState
	  {
		 get {   return _currentDoorState;   }
		 set {   _currentDoorState = value;   }
	  }

	  private bool _currentOperationalStatus;

	  public bool CurrentOperationalStatus
	  {
		 get { return _currentOperationalStatus; }
		 set { _currentOperationalStatus = value; }
	  }

	  private bool _currentAutomaticUpdateStatus;

	  public bool CurrentAutomaticUpdateStatus
	  {
		 get {   return _currentAutomaticUpdateStatus;   }
		 set {   _currentAutomaticUpdateStatus = value;   }
	  }

	  private DateTime _lastUpdateDate;

	  public DateTime LastUpdateDate
	  {
		 get {   return _lastUpdateDate;   }
		 set {   _lastUpdateDate = value;   }
	  }

	  private string _currentDescription;

	  public string CurrentDescription
	  {
		 get {   return _currentDescription;   }
		 set {   _currentDescription = value;   }
	  }

	  private string _district;
	  /// <summary>
	  /// Virtual, unlike the other properties, so a subclass can replace it; neither constructor
	  /// sets it, so it stays null unless assigned.
	  /// </summary>
	  public virtual string District
	  {
		 get {   return _district;   }
		 set {   _district = value;   }
	  }

	  private string _county;
	  public virtual string County
	  {
		 get {   return _county;   }
		 set {   _county = value;   }
	  }
	  #endregion

	  public OutdoorStatusView()
	  {
	  }

	  /// <summary>
	  /// outdoorStatus, its Outdoor and its RiskLevel must all be non-null, or a
	  /// NullReferenceException is thrown.
	  /// </summary>
	  public OutdoorStatusView(OutdoorStatus outdoorStatus)
	  {
		 OutdoorName = outdoorStatus.Outdoor.Name;
		 CurrentLocation = outdoorStatus.Outdoor.LocationPoint;
		 CurrentRiskLevelName = outdoorStatus.RiskLevel.Name;
		 // Keeps the numeric level beside its name so views can order or compare levels without
		 // parsing text.
		 CurrentRiskLevelNumber = outdoorStatus.RiskLevel.Level;
		 CurrentBattery = outdoorStatus.BatteryLevel;
		 CurrentGSMSignal = outdoorStatus.GSMSignal;
		 CurrentDoorState = outdoorStatus.DoorState;
		 LastUpdateDate = outdoorStatus.UpdateDate;
		 // Operational and automatic update flags come from the Outdoor itself, not from the
		 // status record.
		 CurrentOperationalStatus = outdoorStatus.Outdoor.Operational;
		 // Outdoor must be a RiskInformationRecipient at run time, or this cast throws
		 // InvalidCastException.
		 CurrentDescription = ((RiskInformationRecipient)outdoorStatus.Outdoor).Description;
		 CurrentAutomaticUpdateStatus = outdoorStatus.Outdoor.AutomaticUpdateMode;
	  }
   }
}
