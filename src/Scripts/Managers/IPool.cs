using UnityEngine;

// PoolManager sends these when it activates or deactivates a pooled object.
public interface IPool {
	void OnPoolActive();
	void OnPoolDeactive();
}
