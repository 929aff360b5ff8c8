/// <summary>
/// Callback that reports which property changed, by name, together with its sender.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
