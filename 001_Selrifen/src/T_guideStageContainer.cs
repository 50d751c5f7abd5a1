public class T_guideStageContainer : T_Container<string, T_guideStageBean>
{
    public T_guideStageContainer() : base(b => b.Id) { }
}
