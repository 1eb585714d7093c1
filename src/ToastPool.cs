/*
 * Keeps a pool of toast objects under one globally reachable instance. Start pre-creates hidden
 * toasts, and SpawnToast reuses the first hidden toast it finds before creating another, then
 * moves and shows it.
 */
using UnityEngine;

public class ToastPool : MonoBehaviour {
    
    public static ToastPool Current { get; private set; }

    public GameObject toastPrefab;
    public int startCount = 8;

    private void Awake() {
        Current = this;
    }

    private void Start() {
        InitPool();
    }

    private void OnDestroy() {
        // Only clears the static reference if no newer pool has replaced it.
        if(Current == this) { Current = null; }
    }

    public void InitPool() {
        for (int i = 0; i < startCount; i++) {
            AddNewToast();
        }
    }

    public Toast SpawnToast(Vector3 position, Quaternion rotation) {
        Toast theToast = null;

        // Reuse depends on Toast.Awaken listing toasts with their Hidden state; a toast is only
        // reused while hidden.
        for(int i = 0; i < Toast.Awaken.Count; i++) {
            if (Toast.Awaken[i].Hidden) {
                theToast = Toast.Awaken[i];
                break;
            }
        }

        if(theToast == null) {
            theToast = AddNewToast(position, rotation);
        }

        theToast.Teleport(position, rotation);
        theToast.Show();


        return theToast;
    }

    Toast AddNewToast(Vector3 position, Quaternion rotation) {
        GameObject toastGo = Instantiate(toastPrefab, position, rotation);
        // New toasts are parented under the pool and hidden at once, so a fresh one is ready for
        // SpawnToast to teleport and show.
        toastGo.name = "Toast " + (Toast.Awaken.Count + 1);

        toastGo.transform.parent = transform;
        Toast theToast = toastGo.GetComponent<Toast>();
        theToast.HideInstant();

        return theToast;
    }

    Toast AddNewToast() {
        return AddNewToast(Vector3.zero, Quaternion.identity);
    }

}
