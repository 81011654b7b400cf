/*
 * Smooths a remote object's movement from network updates. ReceiveTransform, reached through
 * SendMessage, turns each update into a NetworkTransform, keeps it as lastState and queues it.
 * Once StartReceiving has run, Update eases the object toward one queued state at a time over
 * about interpolationPeriod seconds of frames. When the queue is empty, the object sits at
 * lastState.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Util;
using Sfs2X.Entities.Data;
using System;

public class NetworkTransformReceiver : MonoBehaviour {
	
	private bool					receiveMode;

	private NetworkTransform		lastState;
	public float interpolationPeriod = 0.2f;
	private NetworkTransform		interpolateTo;
	private NetworkTransform		interpolateFrom;
	private int						interpolationPoint;
	private int						maxInterpolationPoints;
	private float					interpolationDelta;
	public float yAdjust;

	// Queue
	public Queue queue = new Queue();

	private FPSStorage fpsStorage;
	public bool emptyQueue;






	public void StartReceiving()
	{
		lastState = new NetworkTransform(this.gameObject);
		fpsStorage = GameObject.FindWithTag("FPS").GetComponent(typeof(FPSStorage)) as FPSStorage;


		receiveMode = true;
	}

	void Update()
	{
		if (receiveMode)
		{
			this.InterpolateTransform();
		}
	}

	private void ReceiveTransform(ISFSObject data)
	{
		if (receiveMode)
		{
			try
			{
				float	x	= data.GetFloat("x");
				float	y	= data.GetFloat("y");
				float	z	= data.GetFloat("z");
				float	rx	= data.GetFloat("rx");
				float	ry	= data.GetFloat("ry");
				float	rz	= data.GetFloat("rz");
				float	w	= data.GetFloat("w");
				
				// An update with any NaN component is dropped whole, neither stored nor queued,
				// and a failed read is dropped by the empty catch.
				if (!(float.IsNaN (x) || float.IsNaN(y) || float.IsNaN(z) || float.IsNaN(rx) || float.IsNaN(ry) || float.IsNaN(rz) || float.IsNaN(w))) {
					Vector3 	pos	= new Vector3(x, y, z);
					Quaternion  rot = new Quaternion(rx, ry, rz, w);
					
					this.lastState.InitFromValues(pos, rot);
					
					NetworkTransform p = new NetworkTransform(this.gameObject);
					p.InitFromValues(pos, rot);
					queue.Enqueue(p); // store
				}
			}
			catch (Exception)
			{
			}
		}
	}
	
	
	private void InterpolateTransform()
	{
		if (this.interpolationPoint < this.maxInterpolationPoints)
		{
			this.interpolationPoint += 1;
			
			// The weight grows by interpolationDelta each frame and is capped at 1, so the last
			// step lands exactly on interpolateTo.
			float	w	= this.interpolationPoint * this.interpolationDelta;
			if (w > 1f) w = 1f;
			
			this.transform.position = Vector3.Lerp(this.interpolateFrom.position, this.interpolateTo.position, w);
			this.transform.rotation = Quaternion.Slerp(this.interpolateFrom.rotation, this.interpolateTo.rotation, w);
		}
		else
		{
			if (this.interpolateTo != null)
			{
				this.transform.position = this.interpolateTo.position;
				this.transform.rotation = this.interpolateTo.rotation;
			}

			if (queue.Count > 0)
			{
				if (!emptyQueue) {
					this.interpolateTo = queue.Dequeue() as NetworkTransform;
					this.interpolateFrom = new NetworkTransform(this.gameObject);

					this.interpolationPoint = 0;
					float fps = fpsStorage.GetCurrentFPS ();
					// Steps are counted in frames: at 60 FPS and the default 0.2 s period,
					// rounding 12 gives 12 steps, each adding 1/12 to the weight.
					this.maxInterpolationPoints = Convert.ToInt32 (Math.Round (fps * interpolationPeriod));
					this.interpolationDelta = 1f / Convert.ToSingle (maxInterpolationPoints);
				} else {
					// Setting emptyQueue throws away every queued state in one frame and then
					// clears the flag, so the next update starts a fresh interpolation.
					for (var i = queue.Count; i > 0; i--) {
						queue.Dequeue();
					}
					emptyQueue = false;
				}

			}
			else
			{
				this.transform.position = this.lastState.position;
				this.transform.rotation = this.lastState.rotation;
			}
			
		}
	}
} // Ends the class
