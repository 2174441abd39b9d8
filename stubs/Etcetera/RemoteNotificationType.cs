// Stand-in for the iOS utility plug-in, written for this project: the notification kinds to register for.
public enum RemoteNotificationType { All };
