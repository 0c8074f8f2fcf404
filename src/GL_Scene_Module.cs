/*
 * One prefab chunk made of consecutive rows. Init maps the chunk's rows to a global row range, row
 * lookups translate global numbers back to indices, and an upward check crosses into the next
 * chunk through the shared scene data once it passes this chunk's last row.
 */
using UnityEngine;

/// <summary>
/// 场景模块-点阵样式
/// </summary>
public class GL_Scene_Module: GL_ObjectBase {

    // 特殊台阶坐标
    public GL_Scene_Row[] _rowInfos;

    private int _moduleStartRow;
    private int _moduleEndRow;
    private int _curArea;
    private int _curAreaIndex;

    public void Init(int row, int area, int index) {
        // Example: row 10 with 5 rows gives the global range 11 to 15.
        _moduleStartRow = row + 1;
        _moduleEndRow = row + _rowInfos.Length;
        _curArea = area;
        _curAreaIndex = index;
        foreach (var item in _rowInfos) {
            item.Init(_moduleStartRow);
        }
    }

    public override bool DoUpdate(float dt) {

        return true;
    }

    public GL_Scene_Row GetRowInfoByRowNum(int num) {
        // Returns null outside the range. Inside it, number 13 with a start of 11 maps to index 2.
        if (num < _moduleStartRow || num > _moduleEndRow) {
            return null;
        }
        return _rowInfos[num - _moduleStartRow];
    }

    public bool CheckUpward(int moduleRowNumber, int stepNumber, ESceneUpwardCheckType type) {
        // moduleRowNumber is a zero-based index within this chunk. On the last row, the check
        // moves to the row just past _moduleEndRow and fails if none is registered.
        if (moduleRowNumber + 1 == _rowInfos.Length) {
            var nextRow = Singleton<GL_SceneData>._instance.GetRowByNumber(_moduleEndRow + 1);
            if (nextRow != null) {
                return nextRow.CheckCurRow(stepNumber, type);
            }
            return false;
        }
        return _rowInfos[moduleRowNumber + 1].CheckCurRow(stepNumber, type);
    }

    public void ClearData() {
        foreach (var item in _rowInfos) {
            item.ClearData();
        }
        // Rows are cleared before this object is released to the pool.
        this.Resource_Destory();
    }
}
