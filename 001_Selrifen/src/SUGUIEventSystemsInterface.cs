using UnityEngine.EventSystems;

/// <summary>
/// The pointer callbacks a SUGUI interaction component answers.
/// </summary>
public interface SUGUIEventSystemsInterface : IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
}
