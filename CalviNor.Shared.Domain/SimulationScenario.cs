using System;
using System.Security.Cryptography;
using System.Text;
using NHibernate.Mapping.Attributes;

namespace CalviNor.Shared.Domain
{
    /// <summary>
    /// A named scenario that series can belong to (weather conditions, water needs, ...).
    /// </summary>
    [Class(DynamicUpdate = true)]
    public class SimulationScenario
    {
        public enum SimulationScenarioTypes
        {
            Basic,
            WeatherConditions,
            WaterNeeds,
            WATER,
            Hydrological,
            BalanceFlow
        }

        [Id(Name = "ID")]
        [Generator(1, Class = "native")]
        public virtual long ID { get; set; }

        [Property]
        public virtual string Name { get; set; }

        [Property]
        public virtual string Description { get; set; }

        [Property]
        public virtual SimulationScenarioTypes Type { get; set; }

        /// <summary>
        /// Identifies the scenario across databases.
        /// </summary>
        [Property]
        public virtual Guid GUID { get; set; }

        public SimulationScenario()
        {
            GUID = Guid.NewGuid();
        }

        public SimulationScenario(string name)
            : this()
        {
            Name = name;
        }

        public SimulationScenario(string name, string description, SimulationScenarioTypes type)
            : this(name)
        {
            Description = description;
            Type = type;
            // A scenario of a given name and type has the same GUID in every database, so the databases
            // synchronized with each other find it by its GUID.
            GUID = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(type + "/" + name)));
        }

        /// <summary>The name, as lists and grids that show a scenario (the crop group's water needs) read it.</summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
