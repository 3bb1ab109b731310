// Stand-in for Shiny.Notifications (not served here): local notifications are printed to standard output and kept in memory.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shiny.Notifications
{
    public class Notification
    {
        public string Title { get; set; }

        public string Message { get; set; }
    }

    public interface INotificationManager
    {
        Task<AccessState> RequestAccess();

        Task Send(Notification notification);
    }

    public static class NotificationExtensions
    {
        public static Task Send(this INotificationManager manager, string title, string message) =>
            manager.Send(new Notification { Title = title, Message = message });
    }

    public class InMemoryNotificationManager : INotificationManager
    {
        public List<Notification> Sent { get; } = new List<Notification>();

        public Task<AccessState> RequestAccess() => Task.FromResult(AccessState.Available);

        public Task Send(Notification notification)
        {
            lock (Sent)
                Sent.Add(notification);
            Console.WriteLine($"[Notification] {notification.Title}: {notification.Message}");
            return Task.CompletedTask;
        }
    }
}
