/// <summary>
/// 门面接口: the life cycle a scene hands on to its facade.
/// </summary>
public interface IFacade
{
    void Start();
    void Update();
    void End();
}
