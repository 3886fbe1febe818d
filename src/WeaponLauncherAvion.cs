/*
 * Each frame, finds the object tagged Avion and fires a missile at it when it is close enough on x
 * and the reload delay has passed. Update checks nextFireTime. Shoot checks range and its own
 * timer, plays a random clip, spawns the missile and gives the target to its MoverMissile. It then
 * clears the target via Unlock.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponLauncherAvion : MonoBehaviour
{
	public GameObject missile;

	private GameObject target;

	private float speed = 20;

	private float turnspeed = 100;

	public int noise;

	public GameObject Owner;

	public int missileRange = 30;

	public float fireRate = 1f;

	private float nextFireTime;

	private int timeFlash;

	public AudioClip[] SoundGun;

	public int ForceShoot;

	public int NumBullet;

	public float timetolock = 2;

	private float timetolockcount;

	public virtual void Start()
	{
		nextFireTime = 0f;
		timetolockcount = Time.time;
	}

	public virtual void Update()
	{
		target = GameObject.FindGameObjectWithTag("Avion");
		Vector3 targetDirection = target.transform.position + new Vector3(3,0,0) - transform.position;
		float step = speed * Time.deltaTime;

		// Holds when the target's x plus 3 is at least the launcher's x minus 1, so the target may
		// sit up to four units behind on x.
		if (targetDirection.x >= -1 && Time.time > nextFireTime)
		{
			Vector3 newDirection = Vector3.RotateTowards(transform.forward, targetDirection, step, 0f);
            Shoot();
		}
	}

	public virtual void Unlock()
	{
		timetolockcount = Time.time;
		target = null;
	}

	public virtual void Shoot()
	{
		float dist = Vector3.Distance(target.transform.position, transform.position);
		// nextFireTime ends up as shot time plus fireRate, so shots are spaced by twice fireRate:
		// with fireRate 1, a shot at t=5 sets nextFireTime to 6 and the next shot comes after t=7.
		if (Time.time > nextFireTime + fireRate)
		{
			if (dist < missileRange)
			{
				nextFireTime = Time.time;
				if (SoundGun.Length > 0)
				{
					AudioSource.PlayClipAtPoint(SoundGun[UnityEngine.Random.Range(0, SoundGun.Length)], transform.position);
				}
				GameObject pMissile = (GameObject)UnityEngine.Object.Instantiate(missile, transform.position, transform.rotation);
				if (pMissile.GetComponent(typeof(MoverMissile)))
				{
					((MoverMissile)pMissile.GetComponent(typeof(MoverMissile))).target = target;
				}
				if (pMissile.GetComponent(typeof(Damage)))
				{
				}
				if (pMissile.rigidbody)
				{
				}
				// Update looks the target up again on the next frame.
				Unlock();
				timeFlash = 1;
				nextFireTime = nextFireTime + fireRate;
			}
		}
	}

	public virtual void Main()
	{
	}
}
