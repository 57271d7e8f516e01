/*
 * Drives one pooled cube: each activation gives it a random launch, a per-frame pull down on its
 * velocity and a weakening bounce on every collision, then it deactivates itself after two
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class CubeParticle : MonoBehaviour 
{
	new Rigidbody rigidbody;

	float gravity = 1.2f;
	float xPower = 0;
	float zPower = 0;
	float yPower = 0;
	float yPos = 0;
	int pongCnt = 1;

	public static Transform initParent;
	Vector3 velocity;

	void Awake()
	{
		rigidbody = GetComponent<Rigidbody>();
	}



	void OnEnable()
	{
		pongCnt = 1;
		xPower = Random.Range(-100, 100);
		zPower = Random.Range(-100, 100);
		yPower = Random.Range(400, 440);
		yPos = Random.Range(0f, 1f);

		Vector3 pos = transform.position;
		pos.y = yPos;
		transform.position = pos;
		
		StartCoroutine(CorDisable());
		rigidbody.AddForce(new Vector3(xPower, yPower / pongCnt, zPower));
	}

	IEnumerator CorDisable()
	{
		yield return new WaitForSeconds(2f);
		transform.parent = initParent;
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		transform.localPosition = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
	}

	void Update()
	{
		velocity = rigidbody.velocity;
		velocity.y -= gravity;
		rigidbody.velocity = velocity;
	}

	void OnCollisionEnter(Collision other)
	{
		// The upward push shrinks by a fifth of yPower per collision: with yPower 420, 336 on the
		// first and 252 on the second.
		rigidbody.AddForce(new Vector3(xPower, yPower - (pongCnt * yPower * 0.2f), zPower));
		pongCnt++;
	}
}
