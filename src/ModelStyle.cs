/// <summary>
/// The look a ModalPanel is set to in the scene.
/// </summary>
public enum ModelStyle
{
}
