/*
 * A barrier with two smashers that start inside the row's left and right border walls and travel
 * toward each other. The row's border step counts set the start points, and the ends meet halfway
 * between them. Updates reach the smashers only while the barrier is active. Activation puts both
 * smashers into their ready state.
 */
using System.Collections.Generic;
using UnityEngine;

public class GL_Barrier_Pulverizer : GL_Scene_Barrier {

    public Dz_Pulverizer_Smash _leftSmash;
    public Dz_Pulverizer_Smash _rightSmash;

    public float _getReadyTime;
    public float _smashGoSpeed;
    public float _smashBackSpeed;
    public float _smashWaitTime;

    private List<Dz_Pulverizer_Smash> _smashes = new List<Dz_Pulverizer_Smash>();

    public override bool IsRefusedRefresh(GL_Scene_Row row) {
        // Rows whose two border counts sum to 4 or more do not get this barrier. For example, left
        // 2 and right 2 refuses it, while left 1 and right 2 accepts it.
        var totalStep = row._leftBorder + row._rightBorder;
        if (totalStep >= 4) {
            return true;
        }
        return false;
    }

    public override bool Init_Barrier(GL_Scene_Row row) {
        _ownRow = row;
        _smashes.Clear();
        Data_Pulverizer leftData = new Data_Pulverizer();
        leftData._getReadyTime = _getReadyTime;
        leftData._smashGoSpeed = _smashGoSpeed;
        leftData._smashBackSpeed = _smashBackSpeed;
        leftData._smashWaitTime = _smashWaitTime;
        leftData._smashDir = EDirection.Right;
        // The start point sits border-count × 3 + 1.5 in from the wall object. For example, a left
        // border of 1 gives 4.5 to the right of the left wall.
        leftData._smashBornVec3 = row._leftBorderObject.transform.position + Vector3.right * (row._leftBorder * _wallOffset + _wallOffset/2);
        leftData._owner = this;

        Data_Pulverizer rightData = new Data_Pulverizer();
        rightData._getReadyTime = _getReadyTime;
        rightData._smashGoSpeed = _smashGoSpeed;
        rightData._smashBackSpeed = _smashBackSpeed;
        rightData._smashWaitTime = _smashWaitTime;
        rightData._smashDir = EDirection.Right;
        rightData._smashBornVec3 = row._rightBorderObject.transform.position - Vector3.right * (row._rightBorder * _wallOffset + _wallOffset / 2);
        rightData._owner = this;

        // When both start points share y and z, each end is the midpoint. For example, start
        // points at x −4 and 6 give a distance of 10, so both ends are at x 1.
        float diff = Vector3.Distance(leftData._smashBornVec3, rightData._smashBornVec3);
        leftData._smashEndVec3 = leftData._smashBornVec3 + Vector3.right * diff / 2;
        rightData._smashEndVec3 = rightData._smashBornVec3 - Vector3.right * diff / 2;

        _smashes.Add(_leftSmash);
        _smashes.Add(_rightSmash);

        if (_leftSmash != null) {
            _leftSmash.Init(leftData);
        }
        
        if (_rightSmash != null) {
            _rightSmash.Init(rightData);
        }

        return true;
    }

    public override bool DoUpdate(float dt) {
        // The smashers stay frozen in any state other than active.
        if (State == EBarrierState.active) {
            for (int i = 0; i < _smashes.Count; i++) {
                _smashes[i].DoUpdate(dt);
            }
        }
        return true;
    }

    public override void OnActivate() {
        _leftSmash.ChangeState(EBarrierState_Pulverizer.getReady);
        _rightSmash.ChangeState(EBarrierState_Pulverizer.getReady);
    }

    public override void OnInvalid() {
        
    }

    /// <summary>
    /// Drops the row link before release, so a later DestoryBarriers call neither clears the row
    /// again nor plays the effect.
    /// </summary>
    public override void OnBreak() {
        _ownRow = null;
        Resource_Destory();
    }

    /// <summary>
    /// Only acts while still owned by a row: it clears that row's barrier and plays the barrier
    /// explosion effect here.
    /// </summary>
    public void DestoryBarriers() {
        if (_ownRow != null) {
            _ownRow.SetBarriers(null);
            Gl_EffectManager._instance.PlayEffect(GL_Character._instance._barrierBoom, null, transform.position);
        }
    }
}

/// <summary>
/// Per-smasher settings built in Init_Barrier and handed to each smasher's Init.
/// </summary>
public class Data_Pulverizer {
    public GL_Barrier_Pulverizer _owner;
    public float _getReadyTime;
    public float _smashGoSpeed;
    public float _smashBackSpeed;
    public float _smashWaitTime;
    public EDirection _smashDir;
    public Vector3 _smashBornVec3;
    public Vector3 _smashEndVec3;
}
