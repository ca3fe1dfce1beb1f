/// <summary>
/// A callback with no parameters and no result, such as a popup button's action.
/// </summary>
public delegate void VoidCallBack();
