/*
 * Generic message channel: SendMessage sends a T, and the RecieveMessage event delivers incoming T
 * values.
 */
using System.Threading.Tasks;

namespace Logic.Services.Abstractions
{
    public interface ICommunicator<T>
    {
        Task SendMessage(T message);
        event EventHandler<T> RecieveMessage;
    }
}
