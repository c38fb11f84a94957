/// <summary>
/// Lazily creates one T on the first GetInstance call and returns that same object afterwards.
/// </summary>
public class InstanceBase<T> where T : new()
{
  private static T Instance;
  public static T GetInstance()
  {
    if (Instance == null)
      Instance = new T();
    return Instance;
  }
}
