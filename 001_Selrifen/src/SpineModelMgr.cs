using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes and destroys the Spine unit models by their OnlyID.
/// </summary>
public class SpineModelMgr : Singleton<SpineModelMgr>
{
    Dictionary<int, SpineModel> models = new Dictionary<int, SpineModel>();
    int nextID;

    public SpineModel CreateDynamicModel(string spineID, int cardID, ModelType type)
    {
        SpineModel model = new SpineModel();
        model.OnlyID = ++nextID;
        model.modelType = type;
        model.SpineID = spineID;
        model.CardID = cardID;
        model.gameObject = new GameObject(spineID);
        model.gameObject.transform.SetParent(SpineUnitRoot.cachUnitNode == null ? null : SpineUnitRoot.cachUnitNode.transform, false);
        models.Add(model.OnlyID, model);
        return model;
    }

    public void DestoryUnit(int onlyID, bool immediate = false)
    {
        SpineModel model;
        if (!models.TryGetValue(onlyID, out model))
        {
            return;
        }
        models.Remove(onlyID);
        if (immediate)
        {
            Object.DestroyImmediate(model.gameObject);
        }
        else
        {
            Object.Destroy(model.gameObject);
        }
    }

    protected override void OnUninitialize()
    {
        foreach (SpineModel model in models.Values)
        {
            Object.Destroy(model.gameObject);
        }
        models.Clear();
    }
}
