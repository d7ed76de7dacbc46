/*
 * Records a water mass balance for one instant and exports a series of them as a
 * semicolon-separated text file. The constructor captures the starting reservoir and channel
 * volumes. SetFinalValues must then be called to store the end volumes and every inflow and
 * outflow, and it derives MassError from them. WriteViewToFile writes one line per view after a
 * fixed header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace CalviNor.HydraulicStructures.Business.Views
{
    public class MassBalanceView
    {
        public DateTime Instant { get; set; }
        public double InitialReservoirVolume { get; set; }
        public double InitialChannelVolume { get; set; }

        public double FinalReservoirVolume { get; set; }
        public double FinalChannelVolume { get; set; }
        public double ConsumerVolume { get; set; }

        public double ReservoirEvaporation { get; set; }
        public double ChannelEvaporation { get; set; }

        public double EcologicalFlow { get; set; }
        public double FloodFlow { get; set; }
        public double NaturalInFlow { get; set; }

        public double ReservoirPrecipitation { get; set; }
        public double ChannelPrecipitation { get; set; }

        public double PumpedIn { get; set; }
        public double ChannelLosses { get; set; }

        /// <summary>
        /// Zero means inflows and starting storage exactly match outflows and ending storage; its
        /// value is only computed by SetFinalValues.
        /// </summary>
        public double MassError { get; set; }

        public MassBalanceView(DateTime instant, double initialReservoirVolume, double initialChannelVolume)
        {
            Instant = instant;
            InitialReservoirVolume = initialReservoirVolume;
            InitialChannelVolume = initialChannelVolume;
        }

        /// <summary>
        /// Must be called after the constructor, because MassError uses the initial volumes that
        /// were set there.
        /// </summary>
        public void SetFinalValues(double finalReservoirVolume, double finalChannelVolume, double consumerVolume, double reservoirEvaporation, double channelEvaporation, double ecologicalFlow,
            double floodFlow, double naturalInFlow, double reservoirPrecipitaion, double channelPrecipitation, double pumpedIn, double channelLosses)
        {
            FinalReservoirVolume = finalReservoirVolume;
            FinalChannelVolume = finalChannelVolume;
            ConsumerVolume = consumerVolume;

            ReservoirEvaporation = reservoirEvaporation;
            ChannelEvaporation = channelEvaporation;

            EcologicalFlow = ecologicalFlow;
            FloodFlow = floodFlow;
            NaturalInFlow = naturalInFlow;

            ReservoirPrecipitation = reservoirPrecipitaion;
            ChannelPrecipitation = channelPrecipitation;

            PumpedIn = pumpedIn;
            ChannelLosses = channelLosses;

            // Initial storage plus inflows, pumping and precipitation, minus final storage and all
            // outflows and losses. For example, 100 + 10 initial, 20 natural inflow and 5
            // precipitation give 135; final 110 + 10, flood 5, evaporation 3, consumer 5 and
            // ecological 2 also give 135, so MassError is 0.
            MassError = InitialReservoirVolume + InitialChannelVolume + NaturalInFlow + PumpedIn +
                            ReservoirPrecipitation + ChannelPrecipitation - FinalReservoirVolume - FinalChannelVolume -
                            FloodFlow - ReservoirEvaporation - ChannelEvaporation - ConsumerVolume - EcologicalFlow - ChannelLosses;
        }

        /// <summary>
        /// Instant is not written, so rows are identified only by their position in the list.
        /// </summary>
        public static void WriteViewToFile(string fileName, IList<MassBalanceView> massBalanceViews)
        {
            StringBuilder csv = new StringBuilder(massBalanceViews.Count() + 1);
            // Fifteen header columns, in the same order as the values appended per row below.
            csv.AppendLine("Ini Alb; Ini Ch; Fim Alb; Fim Ch; Consumer; Evap Alb; Evap Ch; Q Eco; Q Flood; Q Afl; Prec Alb; Prec Ch; Q Pump; Ch Perdas; Error");

            foreach (var massBalanceView in massBalanceViews)
            {
                // Numbers are concatenated with the current culture's formatting, so the decimal
                // separator depends on the machine's regional settings.
                csv.AppendLine(
                        massBalanceView.InitialReservoirVolume + ";" +
                        massBalanceView.InitialChannelVolume + ";" +
                        massBalanceView.FinalReservoirVolume + ";" +
                        massBalanceView.FinalChannelVolume + ";" +
                        massBalanceView.ConsumerVolume + ";" +
                        massBalanceView.ReservoirEvaporation + ";" +
                        massBalanceView.ChannelEvaporation + ";" +
                        massBalanceView.EcologicalFlow + ";" +
                        massBalanceView.FloodFlow + ";" +
                        massBalanceView.NaturalInFlow + ";" +
                        massBalanceView.ReservoirPrecipitation + ";" +
                        massBalanceView.ChannelPrecipitation + ";" +
                        massBalanceView.PumpedIn + ";" +
                        massBalanceView.ChannelLosses + ";" +
                        massBalanceView.MassError
                    );
            }

            // Replaces any existing file, and the UTF-8 encoding used here writes a byte order
            // mark at the start.
            File.WriteAllText(fileName, csv.ToString(), Encoding.UTF8);
            Console.WriteLine("Mass Balance View written!");
        }
    }
}
