using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GURU.Core.ALPACAS;

namespace GURU2
{
    /// <summary>
    /// ALPACAS chat: one tab per chat group, each showing the group's messages. The tabs can be
    /// docked into a render frame of the main window.
    /// </summary>
    public partial class ChatWindow : Window
    {
        public bool isDocked = false;

        public ChatWindow()
        {
            InitializeComponent();
            InitializeChatTabs();
        }

        /// <summary>
        /// One tab per chat group of the signed-in user, tagged with the group ID.
        /// </summary>
        public void InitializeChatTabs()
        {
            ChatTabs.Items.Clear();
            for (int i = 0; i < Client.ChatGroupNames.Count; i++)
                ChatTabs.Items.Add(new TabItem { Header = Client.ChatGroupNames[i], Tag = Client.ChatGroupIDs[i], Content = new ListBox() });
        }

        /// <summary>
        /// Appends each message to its group's tab and notes acknowledgements.
        /// </summary>
        public void DataReceived(List<ChatMessage> messages, List<ACKRequest> ack_requests, List<ACKResponse> ack_responses)
        {
            Dispatcher.Invoke(() =>
            {
                foreach (ChatMessage m in messages)
                {
                    TabItem tab = ChatTabs.Items.OfType<TabItem>().FirstOrDefault(t => (long)t.Tag == m.GroupID);
                    if (tab != null) ((ListBox)tab.Content).Items.Add(m.Username + ": " + m.Text);
                }
                foreach (ACKResponse r in ack_responses)
                    foreach (TabItem tab in ChatTabs.Items) ((ListBox)tab.Content).Items.Add(r.Username + " acknowledged #" + r.MessageSequenceNumber);
            });
        }

        /// <summary>
        /// Takes the tabs out of this window, for the main window to host.
        /// </summary>
        public TabControl Dock()
        {
            if (!isDocked)
            {
                Content = null;
                isDocked = true;
                Hide();
            }
            return ChatTabs;
        }

        public void Undock(TabControl Tabs)
        {
            Content = Tabs;
            isDocked = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
