// Working replacement of UniRx's Notification<T>: a value, an error or a completion held as an object.
using System;

namespace UniRx
{
    /// <summary>
    /// The three kinds of notification.
    /// </summary>
    public enum NotificationKind
    {
        OnNext,
        OnError,
        OnCompleted
    }

    /// <summary>
    /// One notification of a stream, as data.
    /// </summary>
    public sealed class Notification<T>
    {
        internal Notification(NotificationKind kind, T value, Exception exception)
        {
            Kind = kind;
            Value = value;
            Exception = exception;
        }

        /// <summary>
        /// Which notification this is.
        /// </summary>
        public NotificationKind Kind { get; private set; }

        /// <summary>
        /// The value of an OnNext notification, otherwise the default.
        /// </summary>
        public T Value { get; private set; }

        /// <summary>
        /// The error of an OnError notification, otherwise null.
        /// </summary>
        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// Builds notifications.
    /// </summary>
    public static class Notification
    {
        /// <summary>
        /// An OnNext notification holding value.
        /// </summary>
        public static Notification<T> CreateOnNext<T>(T value)
        {
            return new Notification<T>(NotificationKind.OnNext, value, null);
        }

        /// <summary>
        /// An OnError notification holding error.
        /// </summary>
        public static Notification<T> CreateOnError<T>(Exception error)
        {
            return new Notification<T>(NotificationKind.OnError, default(T), error);
        }
    }
}
