/*
 * A rising hazard that follows the character from below. Init gathers the cells and gives each a
 * random animation delay; each DoUpdate lifts the body and sets every cell's height from a shared
 * curve. Touching any cell with the character's layer reports a magma hit.
 */
using UnityEngine;

public class Dz_Scene_Ocean : Mono_Singleton<Dz_Scene_Ocean> {

    private Dz_Scene_OceanCell[] childs;

    [Header("距主角距离")]
    public float _dis = 0;

    [Header("动画播放最大延迟(0-该值来随机)")]
    public float _delay;

    [Header("动画抖动幅度;x-t;y-dis")]
    public AnimationCurve _curve;

    [Header("跟随速度")]
    public float _speed;

    private bool _updateInit = false;
    private float _timer = 0f;

    public void Init() {
        // Passing true also collects inactive children, so cells hidden under a disabled object
        // still get a delay. DoUpdate reads this array, so Init must run first.
        childs = GetComponentsInChildren<Dz_Scene_OceanCell>(true);
        for (int i = 0; i < childs.Length; i++) {
            childs[i].Init(Random.Range(0, _delay));
        }
        gameObject.SetActive(true);
        // Starts the body exactly _dis below the character.
        transform.position = new Vector3(transform.position.x, GL_Character._instance.transform.position.y - _dis, transform.position.z);
    }

    public void BeforeInit() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Every frame the body is kept no farther than _dis below the character, then moves up by
    /// _speed per second.
    /// </summary>
    public void DoUpdate(float dt) {
        if (GL_Character._instance._hero._isOceanStop) {
            return;
        }

        _timer += dt;
        float diff = GL_Character._instance.transform.position.y - transform.position.y;
        // Example: _dis 10, character y 50, body y 30. The gap of 20 exceeds 10, so the body snaps
        // to 40 before this frame's rise.
        if (diff > _dis) {
            transform.position = new Vector3(transform.position.x, GL_Character._instance.transform.position.y - _dis, transform.position.z);
        }
        transform.position += Vector3.up * _speed * dt;

        for (int i = 0; i < childs.Length; i++) {
            // Each cell samples the same curve at its own offset, so cells bob out of step with
            // one another.
            float y = _curve.Evaluate(_timer + childs[i]._delay);
            childs[i].DoUpdate(dt, y);
        }
    }
}


/// <summary>
/// Sets its local height only after Init has turned on _isUpdate, and reports a character
/// collision.
/// </summary>
public class Dz_Scene_OceanCell: MonoBehaviour {

    public bool _isUpdate = false;
    public float _delay = 0;

    public void Init(float delay) {
        _delay = delay;
        _isUpdate = true;
    }

    public void DoUpdate(float dt, float dis) {
        if (_isUpdate) {
            transform.localPosition = new Vector3(transform.localPosition.x, dis, transform.localPosition.z);
        }
    }

	public void OnTriggerEnter2D(Collider2D collision) {
		if (collision == null || collision.gameObject == null) {
            return;
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("Character")) {
            GL_Character._instance.Collider_Magma();
        }
    }
}
