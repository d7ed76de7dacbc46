/*
 * Flattens a RiskStatus into three display values: its date, the name of the area reached through
 * its risk evolution, and the name of its risk level. The values are read once, in the
 * constructor.
 */
using System;
using CalviNor.RiskManagement.DAL;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.Business
{
    public class LevelRiskAreaView
    {
      
      
      private DateTime _date;

	   public DateTime Date
	   {
		get	   {   return _date;    }

		set	   {   _date = value;   }

	   }

      private string areaName;

	   public string AreaName
	   {
		get	   {   return areaName;    }

		set	   {   areaName = value;   }

	   }

    private string _currentRiskLevelName;

	   public string CurrentRiskLevelName
	   {
		get	   {   return _currentRiskLevelName;    }

	   set	   {   _currentRiskLevelName = value;   }

    }

      public LevelRiskAreaView(RiskStatus RS)
      {
         Date = RS.Date;
         // RiskEvolution and its GeoReferenceBase must both be non-null here, or a
         // NullReferenceException is thrown.
         AreaName = RS.RiskEvolution.GeoReferenceBase.Name;
         CurrentRiskLevelName = RS.RiskLevel.Name;
      }
   }
}
