/// <summary>
/// Twitter sharing manager that Opciones keeps; the Twitter alert does the sharing, nothing of
/// this class is called.
/// </summary>
public class TwitterSharing
{
}
