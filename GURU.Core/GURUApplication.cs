using System;
using System.Collections.Generic;
using GURU.Core.ALPACAS;

namespace GURU.Core
{
    /// <summary>
    /// The callbacks the core library makes into the host application (its main window).
    /// </summary>
    public interface GURUApplication
    {
        void Print(String source, String message);
        void ALPACAS_ProcessChatData(List<ChatMessage> messages, List<ACKRequest> ack_requests, List<ACKResponse> ack_responses);
        void ALPACAS_ProcessDeploymentLayout(Int64 ID, String Name, String FileContents);
        void ALPACAS_ProcessAnnotation(Int64 ID, byte[] Annotation);
        void ALPACAS_AuthenticationStatusChanged();
        void ALPACAS_UpdateStatusLabel(String Text);
        void RPG_UpdateStatus(bool Status);
        void RPG_BurstSent(byte Frequency, float[] Burst);
        void RPG_SolarObservation(DateTime Time, byte Frequency, float Azimuth, float Value);
    }

    /// <summary>
    /// Holds the host application for the core library's callbacks.
    /// </summary>
    public static class Interface
    {
        public static GURUApplication App = null;

        public static void Initialize(GURUApplication app)
        {
            App = app;
        }

        /// <summary>
        /// Prints through the host, when one is set.
        /// </summary>
        public static void Print(String source, String message)
        {
            if (App != null) App.Print(source, message);
        }
    }
}
