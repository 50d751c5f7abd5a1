/*
 * Wraps one reusable visual effect instance. Create loads and instantiates the prefab and caches
 * its particle systems, animators or Spine state. Update advances the effect's clock and marks it
 * dead at the end of a non-looping LifeTime. Disable parks it under SpineUnitRoot.cacheEffectNode,
 * and Reset calls Enable to show it again. Objects tagged "trail" or "prewarm" get extra handling
 * when they are hidden and shown. Create must run before anything that uses GetEffectObj or the
 * component lists.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;
using Spine.Unity;


public class Effect
{
	public bool IsUpdate = true;			//是否运行
	public string mName;					//名字
	public int mID;				//编号
	public EffectScript mEffectScript;		//脚本
	public EffectToTarget mEffectToTarget;
	public string ResName;
	public float PlaySpeed = 1;

	/// <summary>
	/// Shared by all instances and incremented by each constructor call, so each Effect gets a
	/// distinct mID, which Create adds to its object name.
	/// </summary>
	static int mGuid = 0;

	public bool IsDead;	//是否死亡
	public bool IsDetach;	//是否脱离
	public bool IsLoop;	//是否循环

	public float LifeTime = 2;//特效时长
	public Vector3 mOffPos = new Vector3(0, 0, 0);
	public Quaternion mOffRot = Quaternion.identity;
	public Vector3 mOffScale = new Vector3(1, 1, 1);
	public Transform mTransform;			//特效transform
	GameObject mEffectObj;

	public float CurrentTime = 0;//当前时间
    public float mResetTime = 0;//恢复的时间
    /// <summary>
    /// Trail durations saved by Disable in child order, so that Enable can restore them.
    /// </summary>
    public List<float> mTrailTimes = new List<float>();
	public List<ParticleSystem> mParticleSystemList = new List<ParticleSystem>();
	public List<Animator> mAnimatorList = new List<Animator>();

    #region SpineEffect
    public SkeletonGraphic SpineSkeleton;
    public Spine.AnimationState SpineAnimationState;
    public float mCacheTime;
    public bool mIsCached = false;
    #endregion
    Map<string, object> paramList = new Map<string, object>(); //参数列表

	/// <summary>
	/// Set to false while a "trail" effect is parked, and back to true after a normal Disable.
	/// </summary>
	public bool mCanUse = true;

	string resPaht = "Prefabs/Effect/";

	//构造
	public Effect(string resName)
	{
		mGuid++;
		mID = mGuid;

		ResName = resName;
	}
	//获取transform
	public Transform GetTransform()
	{
		if (mTransform == null)
		{
			mTransform = GetEffectObj().transform;
		}

		return mTransform;
	}

	public void Create(Vector3? pos = null)
	{
		GameObject go = null;
		// Loads from Prefabs/Effect/ plus ResName through ResourcesMgr. A missing prefab only logs
		// and returns, leaving the effect with no object.
		go = UnitySingleton<ResourcesMgr>.Instance.Load<GameObject>(resPaht + ResName, false);

		if (go == null)
		{
			FLogger.LogError("Instantiate [" + ResName + "] failed");return;
		}

		mEffectObj = GameObject.Instantiate(go);

		mEffectScript = mEffectObj.GetComponent<EffectScript>();
		if (mEffectScript == null)
		{
			// Returns after the object exists but before mTransform, LifeTime and the component
			// lists are set.
			FLogger.LogError("Effect script component is null in " + ResName);return;
		}

		mEffectToTarget = mEffectObj.GetComponent<EffectToTarget>();

		mName = ResName + "#" + mID.ToString();
		mEffectObj.name = mName;


		if (mEffectObj.GetComponent<Collider>())
		{
			mEffectObj.GetComponent<Collider>().enabled = false;
		}

		{
			mTransform = mEffectObj.transform;

		}
		// Copies LifeTime and IsLoop from the prefab's EffectScript, then disables that script.
		LifeTime = mEffectScript.LifeTime;
		IsLoop = mEffectScript.IsLoop;
		mEffectScript.enabled = false;

		if (mEffectScript.VfxType == EffectType.Particle)
		{
			RecusionParticleSystemObject(mEffectObj);
		}
        else if (mEffectScript.VfxType == EffectType.Spine)
        {
            SpineSkeleton = mEffectObj.GetComponent<SkeletonGraphic>();
            SpineAnimationState = SpineSkeleton.AnimationState;
        }
	}

	public bool Disable()
	{
		// Returns false when Create never produced a transform.
		if (mTransform == null)
		{
			return false;
		}

		mTransform.parent = SpineUnitRoot.cacheEffectNode.transform;
		for (int i = 0; i < mParticleSystemList.Count; i++)
		{
			ParticleSystem effect = mParticleSystemList[i];
			effect.Clear();
		}
		// Trail objects stay active. Each TrailRenderer time is saved and set to -10, and the mesh
		// renderers and particle objects are hidden.
		if (GetEffectObj() && GetEffectObj().tag == "trail")
		{
			mCanUse = false;
			mTrailTimes.Clear();
			var trailRenders = GetEffectObj().GetComponentsInChildren<TrailRenderer>(true);
			foreach (var item in trailRenders)
			{
				mTrailTimes.Add(item.time);
				item.time = -10;
			}
			var meshRenderers = GetEffectObj().GetComponentsInChildren<MeshRenderer>(true);
			foreach (var item in meshRenderers)
			{
				item.gameObject.SetActive(false);
			}
			for (int i = 0; i < mParticleSystemList.Count; i++)
			{
				ParticleSystem effect = mParticleSystemList[i];
				effect.gameObject.SetActive(false);
			}
		}
		else
		{
			mCanUse = true;
			if (GetEffectObj())
			{
				GetEffectObj().SetActive(false);
			}
		}

		return true;
	}

    public void Enable()
    {
        GetEffectObj().SetActive(true);
		if (GetEffectObj().tag == "prewarm")
		{
			// Prewarm effects are moved 5000 units down in local space. Each looping particle
			// system tagged "prewarm" is then simulated for one full duration and played.
			GetEffectObj().transform.localPosition = new Vector3(0, -5000, 0);
			for (int i = 0; i < mParticleSystemList.Count; i++)
			{
				var particle = mParticleSystemList[i];
				if (particle.gameObject.tag == "prewarm" && particle.loop)
				{
					particle.Simulate(particle.duration);
					particle.Play();
				}
			}
		}

		if (GetEffectObj().tag == "trail")
		{
			for (int i = 0; i < mParticleSystemList.Count; i++)
			{
				ParticleSystem effect = mParticleSystemList[i];
				effect.gameObject.SetActive(true);
			}
			var trailRenders = GetEffectObj().GetComponentsInChildren<TrailRenderer>(true);
			int mIndex = 0;
			foreach (var item in trailRenders)
			{
				// Restores the saved times by child index; any trail beyond the saved count keeps
				// its current time.
				if (mIndex < mTrailTimes.Count) item.time = mTrailTimes[mIndex];
				mIndex++;
			}
			var meshRenderers = GetEffectObj().GetComponentsInChildren<MeshRenderer>(true);
			foreach (var item in meshRenderers)
			{
				item.gameObject.SetActive(true);
			}
		}
    }

	//重置
	public void Reset()
	{
		// Clears timers and the dead/detached flags, sets PlaySpeed back to 1, and re-enables the
		// object. Component speeds applied earlier by ChangeSpeed are not touched here.
		IsDead = false;
		IsUpdate = true;

		CurrentTime = 0;
		PlaySpeed = 1;
        mResetTime = 0;
        IsDetach = false;

        mCacheTime = 0;
        mIsCached = false;
        Enable();
	}

	//递归粒子系统
	public void RecusionParticleSystemObject(GameObject gameObject)
	{
		// Depth-first walk over all descendants, excluding the root itself, that collects each
		// ParticleSystem and Animator found.
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			Transform temp = gameObject.transform.GetChild(i);
			GameObject go = temp.gameObject;
			if (go != null)
			{
				ParticleSystem pe = go.GetComponent<ParticleSystem>();
				Animator ani = go.GetComponent<Animator>();
				if (pe != null)
				{
					mParticleSystemList.Add(pe);
				}
				if (ani != null)
				{
					mAnimatorList.Add(ani);
				}
				RecusionParticleSystemObject(go);
			}
		}
	}

	//脱离
	public void DetachEffect()
	{
		// Guarded by IsDetach, so repeated calls reparent only once until Reset clears the flag.
		if (IsDetach) return;

		mEffectObj.transform.parent = SpineUnitRoot.cacheEffectNode.transform;
		IsDetach = true;
	}

	public GameObject GetEffectObj()
	{
		return mEffectObj;
	}

	//死亡
	public void SetDead()
	{
		DetachEffect();
		IsDead = true;
		IsUpdate = false;
		GetEffectObj().SetActive(false);
	}
	
	public void AddParam(string name, object value)
	{
		paramList[name] = value;
	}

	public object GetParam(string name)
	{
		if (paramList.ContainsKey(name))
		{
			return paramList[name];
		}
		else
		{
			return null;
		}
	}

	//获取参数个数
	public int GetParamCount()
	{
		return paramList.Count;
	}

	public void ChangeSpeed(float speed)
	{
		// The new speed is stored even outside play mode. It is pushed to the cached particle
		// systems and animators only while the application is playing.
		if (PlaySpeed != speed)
		{
			PlaySpeed = speed;
			if (Application.isPlaying)
			{
				for (int i = 0; i < mParticleSystemList.Count; i++)
				{
					var particle = mParticleSystemList[i];
					particle.playbackSpeed = PlaySpeed;
				}

				for (int i = 0; i < mAnimatorList.Count; i++)
				{
					var ani = mAnimatorList[i];
					ani.speed = PlaySpeed;
				}
			}
		}
	}

	//更新
	public void Update(float deltaTime)
	{
		if (mEffectObj == null || !IsUpdate) return;

		// Time is scaled by PlaySpeed. With LifeTime 2 and PlaySpeed 0.5, frames of 0.1 seconds
		// add 0.05 each, so a non-looping effect dies after 40 frames.
		deltaTime *= PlaySpeed;

		CurrentTime += deltaTime;
		//判断是否死亡
		if (!IsLoop && CurrentTime >= LifeTime)
		{
			IsDead = true;
		}

		//播完自动删除
		if (IsDead)
		{
			// A dead effect is detached, stops updating and is hidden; the object is not
			// destroyed.
			SetDead();
			return;
		}
	}

    /// <summary>
    /// spine动画
    /// </summary>
    public void Play(int layer, string ainName, float speed = 1, bool isLoop = false)
    {
        // Only Spine effects get a SpineAnimationState in Create, so for other effects this call
        // does nothing.
        if (SpineAnimationState == null)
        {
            return;
        }
        // Resets to the setup pose and clears every track first, so the clip on track layer starts
        // from a clean skeleton.
        SpineSkeleton.Skeleton.SetToSetupPose();
        SpineAnimationState.ClearTracks();
        SpineAnimationState.TimeScale = speed;
        SpineAnimationState.SetAnimation(layer, ainName, isLoop);
    }
}
