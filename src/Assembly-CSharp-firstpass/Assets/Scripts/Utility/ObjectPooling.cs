/*
 * Reuses objects: GetNextFree returns the first one whose IsActive is false, and if none is free
 * it clones the first object and adds the clone. CapusaltedParticelSystem wraps a ParticleSystem
 * and counts as busy until its last emission's lifetime has passed in real time. ParticleSpawner
 * builds a pool from one system, and each Emit moves, reparents and plays a free copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ObjectPool 
{
	private List<IPoolableObject> mObjectList;

	public ObjectPool(IPoolableObject _firstObj)
	{
		mObjectList = new List<IPoolableObject>();
		// The first object is required because GetNextFree clones mObjectList[0].
		AddObject(_firstObj);
	}

	public void Dispose()
	{
		for (int i = 0; i < mObjectList.Count; ++i) {
			mObjectList[i].Dispose();
			mObjectList[i] = null;
		}
		// mObjectList is null after this, so the pool must not be used after Dispose.
		mObjectList = null;
		GC.SuppressFinalize(this);
	}

	~ObjectPool() {
		for (int i = 0; i < mObjectList.Count; ++i) {
			mObjectList[i] = null;
		}
		mObjectList = null;
	}

	public void AddObject(IPoolableObject _obj)
	{
		mObjectList.Add(_obj);
	}

	public IPoolableObject GetNextFree()
	{
		// The pool grows by one for each call made while every object is busy, and it never
		// shrinks.
		for (int i = 0; i < mObjectList.Count; ++i) {
			if ( !mObjectList[i].IsActive() )
				return mObjectList[i];
		}
		IPoolableObject obj = mObjectList[0].Clone();
		AddObject(obj);
		return obj;
	}
}

public class CapusaltedParticelSystem : IPoolableObject
{
	ParticleSystem mParticleSystem;
	ParticleSystem.EmissionModule mEmissionmodule;
	float mLastEmited;
	float mTimeAlive;
	bool mDontDestroy;
	public CapusaltedParticelSystem(ParticleSystem _ps)
	{
		// mTimeAlive is still 0, so a new wrapper is not active until it emits.
		mLastEmited = Time.realtimeSinceStartup;
		mParticleSystem = _ps;
		mEmissionmodule = mParticleSystem.emission;

	}

	~CapusaltedParticelSystem()
	{
		mParticleSystem = null;
	}

	public void Dispose() {
		if (mParticleSystem != null) {
			
			UnityEngine.Object.Destroy(mParticleSystem.gameObject);
			mParticleSystem = null;
			GC.SuppressFinalize(this);
		}
	}

	public void Emit(int _count, float _timeAlive)
	{
		// This is Unity's null check, so a system destroyed with its scene also returns here.
		if (!mParticleSystem) {
			return;
		}
		mLastEmited = Time.realtimeSinceStartup;
		mTimeAlive = _timeAlive;
		mParticleSystem.startLifetime = mTimeAlive;
		// Clear drops particles left from the previous use, and startLifetime matches the busy
		// window.
		mParticleSystem.Clear();
		mParticleSystem.Play();
		mParticleSystem.Emit(_count);
	}

	public bool IsActive()
	{
		// For example, an emit at 10.0 s with timeAlive 1.5 stays busy until 11.5 s. Real time
		// keeps counting while Time.timeScale is 0.
		if (mLastEmited + mTimeAlive > Time.realtimeSinceStartup)
			return true;
		else
			return false;
	}

	public GameObject GetGameObject()
	{
		return mParticleSystem.gameObject;
	}

	public IPoolableObject Clone()
	{
		GameObject duplicatedPs = UnityEngine.Object.Instantiate(mParticleSystem.gameObject);
		ParticleSystem capsulationPs = duplicatedPs.GetComponent<ParticleSystem>();
		return new CapusaltedParticelSystem(capsulationPs);
	}

	public ParticleSystem GetParticleSystem()
	{
		return mParticleSystem;
	}
}

public class ParticleSpawner
{
	ObjectPool mParticleSystemPool;
	public ParticleSpawner(ParticleSystem _pm)
	{
		mParticleSystemPool = new ObjectPool(new CapusaltedParticelSystem(_pm));
	}

	public void Emit(int _count, float _timeAlive, Vector3 _position, Transform _parent)
	{
		if (mParticleSystemPool == null)
			return;
		
		// The cast holds because the constructor and Clone create only this wrapper type.
		CapusaltedParticelSystem cps = (CapusaltedParticelSystem) mParticleSystemPool.GetNextFree();
		if (cps.GetParticleSystem() == null) {
			// First element got destroyed as the level reloaded
			return;
		}
		cps.GetParticleSystem().gameObject.transform.position = _position;
		// Setting the parent keeps the world position that was just set.
		cps.GetParticleSystem().gameObject.transform.parent = _parent;
		cps.Emit(_count, _timeAlive);
	}

	public void Dispose()
	{
		if (mParticleSystemPool != null) {
			mParticleSystemPool.Dispose();
		}
		mParticleSystemPool = null;
		GC.SuppressFinalize(this);
	}
}
