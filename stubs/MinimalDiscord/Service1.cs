// Stand-in for the chat service that ServiceClientWPF connects to: the service, in memory.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace MinimalDiscord
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class Service1 : IService1
    {
        private List<User> users = new List<User>();
        private List<Chat> chats = new List<Chat>();
        private int nextUserID = 1;
        private int nextChatID = 1;

        public int Connect(string username, List<Chat> chats)
        {
            var user = new User() { ID = nextUserID++, Username = username, Chats = chats, callback = OperationContext.Current.GetCallbackChannel<IServiceCallback>() };
            users.Add(user);
            return user.ID;
        }

        public List<User> GetUsers()
        {
            return users;
        }

        public int CreateChat(int userID, List<int> users, List<Message> messages)
        {
            var chat = new Chat() { ChatID = nextChatID++, Users = users, Messages = messages };
            chats.Add(chat);
            foreach (var user in this.users.FindAll(u => users.Contains(u.ID)))
            {
                user.Chats.Add(chat);
            }
            return chat.ChatID;
        }

        public int JoinChat(int userID, int chatID)
        {
            var chat = chats.Find(c => c.ChatID == chatID);
            chat.Users.Add(userID);
            users.Find(u => u.ID == userID).Chats.Add(chat);
            return chat.ChatID;
        }

        public void SendMSG(Message message)
        {
            Send(message, users.Find(u => u.ID == message.userID).Username);
        }

        public void Disconnect(int userID)
        {
            var leaver = users.Find(u => u.ID == userID);
            users.Remove(leaver);
            foreach (var chat in leaver.Chats)
            {
                chat.Users.Remove(userID);
                Send(new Message() { chatID = chat.ChatID, userID = userID, TimeCreated = DateTime.Now, messageType = 2 }, leaver.Username);
            }
        }

        // Keeps the message in its chat and calls it back to every user of that chat.
        private void Send(Message message, string username)
        {
            var chat = chats.Find(c => c.ChatID == message.chatID);
            chat.Messages.Add(message);
            foreach (var user in users.FindAll(u => chat.Users.Contains(u.ID)))
            {
                user.callback.SendMsgCallback(message, username);
            }
        }
    }
}
