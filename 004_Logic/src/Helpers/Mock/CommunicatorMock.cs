/*
 * Loops messages back locally. SendMessage raises RecieveMessage on the same instance, where the
 * handler attached in the constructor prints the message, and then prints that it was sent.
 */
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Logic.Helpers.Mock;

public class CommunicatorMock : ICommunicator<CommunicatorMessage>
{
    /// <summary>
    /// Channel for receiving messages
    /// </summary>
    public event EventHandler<CommunicatorMessage> RecieveMessage;

    /// <inheritdoc />
    public CommunicatorMock()
    {
        RecieveMessage += CommunicatorMock_RecieveMessage;
    }

    private void CommunicatorMock_RecieveMessage(object sender, CommunicatorMessage e)
    {
        Console.WriteLine("Message received " + e);
    }


    /// <inheritdoc />
    public Task SendMessage(
        CommunicatorMessage message)
    {
        // Handlers run synchronously here, so the received line prints before the sent line, and a
        // handler that throws stops the send.
        RecieveMessage?.Invoke(this, message);
        Console.WriteLine("Message sent " + message);
        return Task.CompletedTask;
    }
}
