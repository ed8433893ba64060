// Stand-in for the chat service that ServiceClientWPF connects to: its contract and data types.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace MinimalDiscord
{
    [ServiceContract(CallbackContract = typeof(IServiceCallback))]
    public interface IService1
    {
        [OperationContract]
        int Connect(string username, List<Chat> chats);

        [OperationContract]
        List<User> GetUsers();

        [OperationContract]
        int CreateChat(int userID, List<int> users, List<Message> messages);

        [OperationContract]
        int JoinChat(int userID, int chatID);

        [OperationContract(IsOneWay = true)]
        void SendMSG(Message message);

        [OperationContract]
        void Disconnect(int userID);
    }

    public interface IServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void SendMsgCallback(Message message, string username);
    }

    [DataContract]
    public class Message
    {
        [DataMember] public int chatID { get; set; }
        [DataMember] public int userID { get; set; }
        [DataMember] public string text { get; set; }
        [DataMember] public DateTime TimeCreated { get; set; }
        // 0 a line, 1 joined, 2 left
        [DataMember] public int messageType { get; set; }
    }

    [DataContract]
    public class Chat
    {
        [DataMember] public int ChatID { get; set; }
        [DataMember] public List<int> Users { get; set; }
        [DataMember] public List<Message> Messages { get; set; }
    }

    [DataContract]
    public class User
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public string Username { get; set; }
        [DataMember] public List<Chat> Chats { get; set; }
        public IServiceCallback callback;
    }
}
