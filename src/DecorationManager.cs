/*
 * Holds one scroll speed for the scene and passes it to the parallax layers, to the bullets that
 * follow the background, and to waves through PointWave.speedProvider. Start subscribes to changes
 * of speed and writes the negated value into every dynamic and idle parallax. It can also start a
 * timer that switches each dynamic parallax to its next set in array order. LateUpdate moves the
 * registered bullets down by speed per frame. ForceChangeSpeed and the inspector field both feed
 * the same observer.
 */
using MEC;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using SkyGameKit;
using System;
using System.Collections.Generic;
using System.Collections;
using ItchyOwl.ObjectPooling;
using UnityEngine;
using UniRx;

public class DecorationManager : Singleton<DecorationManager>, ICanGetSpeed
{
    #region Inspector
    [BoxGroup("General")]
    public float speed;

    [BoxGroup("General")] public bool moveObject = true;

    [BoxGroup("Loop Parallax")]
    public ParallaxDynamic[] parallaxDynamics;

    [BoxGroup("Loop Parallax")]
    public FreeParallax[] freeParallaxIdles;

    [BoxGroup("Loop Parallax")] [ReadOnly]
    public int indexParallaxDynamic = 0;

    [BoxGroup("Loop Parallax")]
    public bool autoNextParallaxDynamic;
    #endregion

    #region Local methods

    public void ForceChangeSpeed(float speedInput)
    {
        speed = speedInput;
    }


    [Serializable]
    public class ParallaxDynamic
    {
        public FreeParallax parallaxRoot;
        public FreeParallax parallaxNext;
        public float duration;

        /// <summary>
        /// Stops the root from looping and stacks the next parallax's first two objects above the
        /// root's second object, edge to edge. It then turns on the next parallax's updates.
        /// </summary>
        public void ActiveNextParallax()
        {
            parallaxRoot.useLoop = false;

            GameObject goTMP1 = parallaxRoot.Elements[0].GameObjects[1];
            float sizeTMP1 = goTMP1.GetComponent<Renderer>().bounds.size.y / 2;

            GameObject goTMP2 = parallaxNext.Elements[0].GameObjects[0];

            float sizeTMP2 = goTMP2.GetComponent<Renderer>().bounds.size.y / 2;

            // The new y is the lower object's y plus both half-heights. For example, a lower
            // sprite at y 0 with height 10 and an upper sprite of height 6 put the upper centre at
            // 5 + 3 + 0 = 8.
            Vector3 nextPos = new Vector3(goTMP1.transform.position.x, sizeTMP1 + sizeTMP2 + goTMP1.transform.position.y, 0);

            goTMP2.transform.position = nextPos;

            GameObject anotherGameObjectParallax = parallaxNext.Elements[0].GameObjects[1];

            float sizeTMP3 = anotherGameObjectParallax.GetComponent<Renderer>().bounds.size.y / 2;

            Vector3 nextPos2 = new Vector3(goTMP2.transform.position.x, sizeTMP2 + sizeTMP3 + goTMP2.transform.position.y, 0);

            anotherGameObjectParallax.transform.position = nextPos2;

            parallaxNext.activeUpdate = true;

        }

    }
    #endregion

    #region Built-in methods
    override protected void Awake()
    {
        base.Awake();
        // Scroll waves read their speed through this static provider, so it must be set before
        // their Update runs.
        PointWave.speedProvider = this;

    }

	void Start() {
		int lenghtParallaxDynamic = parallaxDynamics.Length;
		int lenghtFreeParaIdle = freeParallaxIdles.Length;

		// ObserveEveryValueChanged checks speed each frame and emits its first value and every
		// change. AddTo ends the subscription with this component. The parallax gets the negated
		// value, so speed 2 sets Speed to -2. The array lengths are captured once, so the arrays
		// must not be resized afterwards.
		this.ObserveEveryValueChanged(x => x.speed).Subscribe(a => 
		{
			var speedInverse = a * -1;
			for(int i = 0; i < lenghtParallaxDynamic; i++) {
				parallaxDynamics[i].parallaxRoot.Speed = speedInverse;
				parallaxDynamics[i].parallaxNext.Speed = speedInverse;
			}

			for(int i = 0; i < lenghtFreeParaIdle; i++) {
				freeParallaxIdles[i].Speed = speedInverse;
			}
		}).AddTo(this);

        if (autoNextParallaxDynamic)
		Timing.RunCoroutine(_TimerAutoParallaxDynamic().CancelWith(gameObject));
	}

	//Advance to the next dynamic parallax after each duration
	IEnumerator<float> _TimerAutoParallaxDynamic()
	{
		int lenghtParallaxDynamic = parallaxDynamics.Length;
		// Entry i's duration is the wait before the i-th switch. NextParallaxDynamic uses its own
		// index, so button presses in between shift which entry each timer switches.
		for (int i = 0; i < lenghtParallaxDynamic; i++) {
			yield return Timing.WaitForSeconds(parallaxDynamics[i].duration);
			NextParallaxDynamic();
		}
	}

    [Button(ButtonSizes.Medium)]
	public void NextParallaxDynamic()
	{
		int lenghtParallaxDynamic = parallaxDynamics.Length;

		// Once the index reaches the array length, further calls do nothing, so the last set stays
		// active.
		if (indexParallaxDynamic < lenghtParallaxDynamic) {
			parallaxDynamics[indexParallaxDynamic].ActiveNextParallax();
			indexParallaxDynamic++;
		}
	}


    private void LateUpdate()
    {
        if (moveObject)
        {
            float speedMoveDeltaTime = Time.deltaTime;
            // For example, speed 3 with a 0.02 s frame gives (0, -0.06, 0). In LateUpdate this
            // shift comes after every Update of the frame.
            var speedMove = -Vector3.up * speed * speedMoveDeltaTime;

            foreach (var bulletBeh in BulletBehavior.bulletFollowBG) {
                bulletBeh.UpdateFollowBG(speedMove);
            }

        }
    }

    public float GetSpeed()
    {
        return speed;
    }
    #endregion
}
