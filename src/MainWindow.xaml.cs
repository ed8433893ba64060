/*
 * A WPF chat window that connects to a WCF duplex service over HTTP and shows the chat messages
 * the service pushes back. The window is also the callback target, so pushed messages arrive in
 * SendMsgCallback and are added to ChatLB. ConnectUser registers the user and then either joins an
 * existing chat or creates a new one, storing UserID and currentChatID. The Enter key and
 * DisconnectUser only act after a successful connect, which the isConnected flag tracks.
 */
using MinimalDiscord;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ServiceClientWPF
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IServiceCallback
    {
        public static IService1 service;
        public int UserID;
        public int currentChatID;

        private InstanceContext callbackContext;

        private WSDualHttpBinding binding;
        private EndpointAddress addr;
        private DuplexChannelFactory<IService1> channelFactory;
        /// <summary>
        /// The service calls this through the callback channel. A messageType of 0 shows the text,
        /// 1 shows a join notice and 2 shows a leave notice; any other value adds no line.
        /// </summary>
        public void SendMsgCallback(Message message, string username)
        {
            if (message.messageType == 0)
            {
                ChatLB.Items.Add(message.TimeCreated.ToShortTimeString() + " " + username + " : " + message.text);
            }
            else if (message.messageType == 1)
            {
                ChatLB.Items.Add(message.TimeCreated.ToShortTimeString() + " " + username + " присоединился к чату!");
            }
            else if (message.messageType == 2)
            {
                ChatLB.Items.Add(message.TimeCreated.ToShortTimeString() + " " + username + " покинул чат!");

            }
            ChatLB.ScrollIntoView(ChatLB.Items[ChatLB.Items.Count - 1]);
        }
        private bool isConnected = false;
        public MainWindow()
        {
            // Wrapping this window routes service callbacks to SendMsgCallback, and the same
            // context is later passed to CreateChannel.
            callbackContext = new InstanceContext(this);
            this.binding = new WSDualHttpBinding(WSDualHttpSecurityMode.None);
            InitializeComponent();
        }
        private void ConnectUser(object sender, RoutedEventArgs e)
        {
            if (isConnected == false)
            {
                ConnectButton.IsEnabled = false;
                UsernameLabel.IsEnabled = false;
                IPLabel.IsEnabled = false;
                // The flag is set before the remote calls, so repeated clicks are ignored while
                // connecting. The catch block resets it.
                isConnected = true;
                try
                {
                    addr = new EndpointAddress("http://" + IPLabel.Text + ":6000");
                    channelFactory = new DuplexChannelFactory<IService1>(typeof(MainWindow), binding, addr);
                    service = channelFactory.CreateChannel(callbackContext);
                    UserID = service.Connect(UsernameLabel.Text, new List<Chat>());
                    var users = service.GetUsers();
                    // When more than one user is listed, this joins the first user's first chat
                    // and sends a messageType 1 join notice. Otherwise it creates a chat whose
                    // only member is this user.
                    if (users.Count > 1)
                    {
                    
                        currentChatID = service.JoinChat(UserID,users[0].Chats[0].ChatID);
                        service.SendMSG(new Message() { chatID = currentChatID, TimeCreated = DateTime.Now, userID = UserID, messageType = 1 });
                    }
                    else
                    {
                        currentChatID = service.CreateChat(UserID, new List<int>() { UserID }, new List<Message>());
                    }
                
                    CurrentChatTB.Text = currentChatID.ToString();
                }

                catch
                {
                    // Any failure aborts the factory and re-enables the inputs so the user can
                    // retry.
                    channelFactory?.Abort();
                    ConnectButton.IsEnabled = true;
                    UsernameLabel.IsEnabled = true;
                    IPLabel.IsEnabled = true;
                    isConnected = false;
                    return;
                }
            }
        }
        private void DisconnectUser(object sender, EventArgs e)
        {
            if (isConnected == true)
            {
                // Disconnect is sent while the channel is still open, before the factory is
                // closed.
                service.Disconnect(UserID);
                channelFactory.Close();
                isConnected = false;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (isConnected == true)
            {
                if (e.Key == Key.Return && isConnected == true && MessageTextTB.Text != "")
                {
                    // Unlike the join notice, this message leaves messageType unset.
                    service.SendMSG(new Message() { chatID = currentChatID, text = MessageTextTB.Text, TimeCreated = DateTime.Now, userID = UserID });
                    MessageTextTB.Text = "";
                }
            }
        }
    }
}
