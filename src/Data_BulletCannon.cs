using UnityEngine;

/// <summary>
/// 大炮子弹
/// </summary>
public class Data_BulletCannon {
	//子弹存在时间,以及移动速度
	public float _life;
	public float _moveSpeed;
	//true 从右边发射。false 从左边发射
	public bool _launchDir;
}
