/*
 * Shows one copy of a model to the preview camera: setTarget clones it far off at (1000, 1000, 0),
 * aims controlCamera at it and activates this object, while DestoryTarget removes the copy and
 * deactivates it.
 */
using UnityEngine;

public class ModelViewer : MonoBehaviour {

    public CRMainCamera controlCamera;

    public static ModelViewer instance;

    private GameObject mTarget;

    private float _width = 200f;

    private float _height = 210f;

    private RenderTexture _renderTarget;

    private Material _renderMaterial;

    private Camera _camera;

    void Awake() {
        instance = this;
    }

    void Start() {
    }

    void OnDestroy() {
        if (_renderTarget != null) {
            _renderTarget.Release();
        }
    }

    public void setTarget(GameObject target) {
        if (!target) {
            return;
        }
        if (mTarget) {
            // Only one copy is kept, so the previous one is destroyed first.
            DestoryTarget();
        }
        mTarget = Instantiate(target) as GameObject;

        mTarget.transform.position = new Vector3(1000, 1000, 0);
        CRCar car = mTarget.GetComponent<CRCar>();
        if (car) {
            // Cars are framed on their CarOrigion transform, other models on their root.
            controlCamera.SetTarget(car.CarOrigion);
        } else {
            controlCamera.SetTarget(mTarget.transform);
        }
        gameObject.SetActive(true);
        if (_camera) {
            _camera.gameObject.SetActive(true);
        }
    }

    public void DestoryTarget() {
        if (mTarget != null) {
            Destroy(mTarget);
            mTarget = null;
            controlCamera.SetTarget(null);

            if (_renderTarget != null) {
                _renderTarget.Release();
            }
        }
        // Deactivates even when there was no target.
        gameObject.SetActive(false);
        if (_camera) {
            _camera.gameObject.SetActive(false);
        }
    }
}
