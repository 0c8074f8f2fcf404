/*
 * Keeps the skin catalogue for trails, caps (decorations) and heroes, split into unlocked and
 * locked dictionaries keyed by table ID according to the save's unlock lists. It handles
 * unlocking, either by paying coins or for free as a box or ad reward; each unlock moves the entry
 * to the unlocked dictionary, records it in the save, applies it and checks the matching task. The
 * selected IDs live in save data behind the Skin*Index properties, and a saved -1 means a random
 * unlocked skin. The _curSkin* fields hold what is currently shown on the character, so the
 * Refresh* methods only push a change when the shown ID differs.
 */
using DataModule;
using System.Collections.Generic;
using UnityEngine;
public class GL_SkinManager : Singleton<GL_SkinManager>
{
    /// <summary>
    /// Set by RefreshUnlockInfo and read by AD_Unlock, so RefreshUnlockInfo must be called first.
    /// </summary>
    public EEditType _curEditType;
    public int _curIndex;

    public Dictionary<int, SSkinTrailData> _lockSkinTrailDic = new Dictionary<int, SSkinTrailData>();
    public Dictionary<int, SSkinTrailData> _unlockSkinTrailDic = new Dictionary<int, SSkinTrailData>();

    public Dictionary<int, SSkinDecorateData> _lockSkinDecorateDic = new Dictionary<int, SSkinDecorateData>();
    public Dictionary<int, SSkinDecorateData> _unlockSkinDecorateDic = new Dictionary<int, SSkinDecorateData>();

    public Dictionary<int, SSkinHeroData> _lockHeroDic = new Dictionary<int, SSkinHeroData>();
    public Dictionary<int, SSkinHeroData> _unlockHeroDic = new Dictionary<int, SSkinHeroData>();

    /// <summary>
    /// Negative start values make the random pickers choose from every unlocked ID on the first
    /// random refresh, instead of excluding a previous ID.
    /// </summary>
    public int _curSkinTrailIndex = -123;
    public int _curSkinCapIndex = -123;
    public int _curSkinHeroIndex = -123;

    /// <summary>
    /// 初始化表立皮肤信息
    /// </summary>
    public void ParsingTableSkin()
    {
        // Called before the dictionaries are filled.
        Debug_AllUnlock();
        var skinTrailDatas = DataModuleManager._instance.TableSkinTrailData_Dictionary;
        // The dictionaries are never cleared here, so a second call would hit existing IDs in Add,
        // which throws.
        foreach (int _key in skinTrailDatas.Keys)
        {
            SSkinTrailData _newData = new SSkinTrailData(skinTrailDatas[_key]);
            // Unlock state comes from the save's list of table keys, while the dictionary key is
            // the row's ID field.
            if (GL_CoreData._instance._archivedData_Skin._unlockHeadList.Contains(_key))
            {
                _newData._isUnlock = true;
                _unlockSkinTrailDic.Add(skinTrailDatas[_key].ID, _newData);
            }
            else
            {
                _newData._isUnlock = false;
                _lockSkinTrailDic.Add(skinTrailDatas[_key].ID, _newData);
            }
        }
        var skinCapDatas = DataModuleManager._instance.TableSkinCapData_Dictionary;
        foreach (int _key in skinCapDatas.Keys)
        {
            SSkinDecorateData _newData = new SSkinDecorateData(skinCapDatas[_key]);
            if (GL_CoreData._instance._archivedData_Skin._unlockCapList.Contains(_key))
            {
                _newData._isUnlock = true;
                _unlockSkinDecorateDic.Add(skinCapDatas[_key].ID, _newData);
            }
            else
            {
                _newData._isUnlock = false;
                _lockSkinDecorateDic.Add(skinCapDatas[_key].ID, _newData);
            }
        }
        var skinHeroDatas = DataModuleManager._instance.TableHeroData_Dictionary;
        foreach (int _key in skinHeroDatas.Keys)
        {
            SSkinHeroData _newData = new SSkinHeroData(skinHeroDatas[_key]);
            if (GL_CoreData._instance._archivedData_Skin._unlockHeroList.Contains(_key))
            {
                _newData._isUnlock = true;
                _unlockHeroDic.Add(skinHeroDatas[_key].ID, _newData);
            }
            else
            {
                _newData._isUnlock = false;
                _lockHeroDic.Add(skinHeroDatas[_key].ID, _newData);
            }
        }

        if (GL_IAP_Logic._instance._isNoAds)
        {
            // The free unlock runs before RefreshSkin, so the saved hero choice is applied with
            // this hero already unlocked.
            UnlockHero(12, true);
        }
        RefreshSkin();
    }
    /// <summary>
    /// 得到尾迹的数据，从已解锁，未解锁列表里查找
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public SSkinTrailData GetTrailData(int index)
    {
        // Unlocked entries are checked first and locked ones second; an unknown ID gives null.
        if (_unlockSkinTrailDic.ContainsKey(index))
        {
            return _unlockSkinTrailDic[index];
        }
        if (_lockSkinTrailDic.ContainsKey(index))
        {
            return _lockSkinTrailDic[index];
        }
        return null;
    }
    /// <summary>
    /// 得到装饰的数据，从已解锁，未解锁列表里查找
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public SSkinDecorateData GetDecorateData(int index)
    {
        if (_unlockSkinDecorateDic.ContainsKey(index))
        {
            return _unlockSkinDecorateDic[index];
        }
        if (_lockSkinDecorateDic.ContainsKey(index))
        {
            return _lockSkinDecorateDic[index];
        }
        return null;
    }
    /// <summary>
    /// 得到英雄的数据，从已解锁，未解锁列表里查找
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public SSkinHeroData GetHeroData(int index)
    {
        if (_unlockHeroDic.ContainsKey(index))
        {
            return _unlockHeroDic[index];
        }
        if (_lockHeroDic.ContainsKey(index))
        {
            return _lockHeroDic[index];
        }
        return null;
    }

    /// <summary>
    /// 尾迹的索引，直接获取或修改存档Skin数据，时刻存于本地
    /// </summary>
    public int SkinTrailIndex
    {
        get => GL_CoreData._instance._archivedData_Skin._skinHeadIndex;
        // Writes go through GL_CoreData, so changing the selection updates the save data.
        set => GL_CoreData._instance.SetTrailIndex(value);
    }
    /// <summary>
    /// 装饰的索引，直接获取或修改存档Skin数据，时刻存于本地
    /// </summary>
    public int SkinDecorateIndex
    {
        get => GL_CoreData._instance._archivedData_Skin._skinCapIndex;
        set => GL_CoreData._instance.SetDecorateIndex(value);
    }
    /// <summary>
    /// 英雄的索引，直接获取或修改存档Skin数据，时刻存于本地
    /// </summary>
    public int SkinHeroIndex
    {
        get => GL_CoreData._instance._archivedData_Skin._skinHeroIndex;
        set => GL_CoreData._instance.SetHeroIndex(value);
    }

    /// <summary>
    /// 解锁尾迹，钱不够，返回false
    /// </summary>
    /// <param name="index">得到尾迹的数据，从已解锁，未解锁列表里查找</param>
    /// <param name="isBoxRewards">是宝箱的奖励，无所谓钱够不够</param>
    /// <returns></returns>
    public bool UnlockTrail(int index, bool isBoxRewards = false)
    {
        // An unknown index gives null, which neither dictionary holds as a value, so the result is
        // false and nothing changes.
        return UnlockTrail(GetTrailData(index), isBoxRewards);
    }
    public bool UnlockTrail(SSkinTrailData data, bool isBoxRewards = false)
    {
        // ContainsValue compares references, so data must be the instance stored in these
        // dictionaries, as returned by GetTrailData.
        if (_unlockSkinTrailDic.ContainsValue(data))
        {
            // An already unlocked trail is just selected, and the result is true.
            RefreshSkinTrail(data._id);
            return true;
        }
        if (_lockSkinTrailDic.ContainsValue(data))
        {
            if (!isBoxRewards)
            {
                // For example, a price of 300 with 250 coins returns false and leaves everything
                // unchanged; with 500 coins, 300 is deducted.
                if (data._price > GL_CoreData._instance._archivedData_Character._totalMoney)
                {
                    return false;
                }
                else
                {
                    GL_CoreData._instance.AddMoney(-data._price);
                    Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.CostGold);
                }
            }
            // The same instance moves from the locked to the unlocked dictionary, so references
            // returned earlier by GetTrailData stay valid.
            data._isUnlock = true;
            _unlockSkinTrailDic.Add(data._id, data);
            _lockSkinTrailDic.Remove(data._id);
            GL_CoreData._instance.AddTrailData(data._id);
            RefreshSkinTrail(data._id);

            // Adds 1 to ExistingTrail tasks for each newly unlocked trail.
            GL_TaskSystem._instance.CheckTask(1, ETaskType.ExistingTrail);

            return true;
        }
        return false;
    }
    /// <summary>
    /// 解锁装饰，钱不够，返回false
    /// </summary>
    /// <param name="index">得到装饰的数据，从已解锁，未解锁列表里查找</param>
    /// <param name="isBoxRewards">是宝箱的奖励，无所谓钱够不够</param>
    /// <returns></returns>
    public bool UnlockDecorate(int index, bool isBoxRewards = false)
    {
        return UnlockDecorate(GetDecorateData(index), isBoxRewards);
    }
    public bool UnlockDecorate(SSkinDecorateData data, bool isBoxRewards = false)
    {
        // Follows the same rules as UnlockTrail, using the decoration dictionaries and the cap
        // list in the save.
        if (_unlockSkinDecorateDic.ContainsValue(data))
        {
            RefreshSkinDecorate(data._id);
            return true;
        }
        if (_lockSkinDecorateDic.ContainsValue(data))
        {
            if (!isBoxRewards)
            {
                if (data._price > GL_CoreData._instance._archivedData_Character._totalMoney)
                {
                    return false;
                }
                else
                {
                    GL_CoreData._instance.AddMoney(-data._price);
                    Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.CostGold);
                }
            }
            data._isUnlock = true;
            _unlockSkinDecorateDic.Add(data._id, data);
            _lockSkinDecorateDic.Remove(data._id);
            GL_CoreData._instance.AddCapData(data._id);
            RefreshSkinDecorate(data._id);

            GL_TaskSystem._instance.CheckTask(1, ETaskType.ExistingDecorate);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 解锁英雄，钱不够，返回false
    /// </summary>
    /// <param name="index">得到英雄的数据，从已解锁，未解锁列表里查找</param>
    /// <param name="isBoxRewards">是宝箱的奖励，无所谓钱够不够</param>
    /// <returns></returns>
    public bool UnlockHero(int index, bool isBoxRewards = false)
    {
        return UnlockHero(GetHeroData(index), isBoxRewards);
    }
    public bool UnlockHero(SSkinHeroData data, bool isBoxRewards = false)
    {
        // Compares the heroes' price, which SSkinHeroData never sets, so it stays 0 and the check
        // only fails if the total money is negative.
        if (_unlockHeroDic == null || _lockHeroDic == null) return false;
        if (_unlockHeroDic.ContainsValue(data))
        {
            RefreshSkinHero(data._id);
            return true;
        }
        if (_lockHeroDic.ContainsValue(data))
        {
            if (!isBoxRewards)
            {
                if (data._price > GL_CoreData._instance._archivedData_Character._totalMoney)
                {
                    return false;
                }
                else
                {
                    GL_CoreData._instance.AddMoney(-data._price);
                    Mono_Singleton<GL_Game>._instance.PlayAudio(EAudioType.CostGold);
                }
            }
            data._isUnlock = true;
            _unlockHeroDic.Add(data._id, data);
            _lockHeroDic.Remove(data._id);
            GL_CoreData._instance.AddHeroData(data._id);
            // The explicit arguments match the defaults: the hero is saved as selected and the
            // random check still applies.
            RefreshSkinHero(data._id, true, false);

            GL_TaskSystem._instance.CheckTask(1, ETaskType.ExistingHero);
            return true;
        }
        return false;
    }


    /// <summary>
    /// 看广告解锁的标记记录
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    public void RefreshUnlockInfo(EEditType type,int index)
    {
        _curEditType = type;
        _curIndex = index;
    }
    /// <summary>
    /// 广告解锁3D形象
    /// </summary>
    public void AD_Unlock()
    {
        if(_curEditType == EEditType.Trail)
        {
            UnlockTrail(_curIndex, true);
        }
        else if (_curEditType == EEditType.Decorate)
        {
            UnlockDecorate(_curIndex, true);
        }
        else if (_curEditType == EEditType.Hero)
        {
            // Heroes are not unlocked by ads: with isAlone false and isTry true, the hero is only
            // shown, while the saved choice and unlock state stay as they are.
            RefreshSkinHero(_curIndex,false,true);
        }
    }
    /// <summary>
    /// Unlocks every table trail for free, then saves -1, so a random unlocked trail other than the
    /// current one is shown.
    /// </summary>
    public void UnlockTrail_All()
    {
        foreach (var item in DataModuleManager._instance.TableSkinTrailData_Dictionary.Keys)
        {
            if (!_unlockSkinTrailDic.ContainsKey(item))
            {
                UnlockTrail(item, true);
            }
        }
        RefreshSkinTrail(-1);
    }
    public void UnlockDecorate_All()
    {
        foreach (var item in DataModuleManager._instance.TableSkinCapData_Dictionary.Keys)
        {
            if (!_unlockSkinDecorateDic.ContainsKey(item))
            {
                UnlockDecorate(item, true);
            }
        }
        RefreshSkinDecorate(-1);
    }
    public void UnlockHero_All()
    {
        foreach (var item in DataModuleManager._instance.TableHeroData_Dictionary.Keys)
        {
            if (!_unlockHeroDic.ContainsKey(item))
            {
                UnlockHero(item, true);
            }
        }
        RefreshSkinHero(-1);
    }

    #region 更新游戏里角色的皮肤
    /// <summary>
    /// 根据存档数据更新游戏内外形象
    /// </summary>
    public void RefreshSkin()
    {
        // With isAlone false, nothing is written back; the saved IDs are just applied to the
        // character.
        int _tempSkinIndex = SkinTrailIndex;
        RefreshSkinTrail(_tempSkinIndex, false);
        _tempSkinIndex = SkinDecorateIndex;
        RefreshSkinDecorate(_tempSkinIndex, false);
        _tempSkinIndex = SkinHeroIndex;
        RefreshSkinHero(_tempSkinIndex, false);
    }
    /// <summary>
    /// 更新尾迹显示
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isAlone">是否只用变化当前外形</param>
    public int RefreshSkinTrail(int index, bool isAlone = true)
    {
        // With isAlone true, the given ID is saved as the choice before it is applied.
        if (isAlone)
        {
            SkinTrailIndex = index;
        }
        // A saved -1 replaces the argument with a random unlocked ID; for example, with the
        // current ID 3 and unlocked IDs 1, 3 and 5, the result is 1 or 5.
        if (SkinTrailIndex == -1)
        {
            index = RandomTrailIndex(_curSkinTrailIndex);
        }
        if (_curSkinTrailIndex != index)
        {
            var data = GetTrailData(index);
            // An ID with no table entry falls back to ID 0; the save keeps whatever was written
            // above.
            if (data == null)
            {
                index = 0;
                data = GetTrailData(index);
            }
            _curSkinTrailIndex = index;
            // Trails change only the effect path; the sprite argument is null.
            Mono_Singleton<GL_Character>._instance.RefreshCharacterSkin(null, data._effectPath);
        }
        return _curSkinTrailIndex;
    }
    /// <summary>
    /// 更新装饰显示
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isAlone">是否只用变化当前外形</param>
    public int RefreshSkinDecorate(int index, bool isAlone = true)
    {
        if (isAlone)
        {
            SkinDecorateIndex = index;
        }
        if (SkinDecorateIndex == -1)
        {
            index = RandomDecorateIndex(_curSkinCapIndex);
        }
        if (_curSkinCapIndex != index)
        {
            var data = GetDecorateData(index);
            if (data == null)
            {
                index = 0;
                data = GetDecorateData(index);
            }
            _curSkinCapIndex = index;
            // Decorations change only the sprite; the effect path is an empty string.
            Mono_Singleton<GL_Character>._instance.RefreshCharacterSkin(data._sprite, string.Empty);
        }
        return _curSkinCapIndex;
    }
    /// <summary>
    /// 更新英雄显示
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isAlone">是否只用变化当前外形</param>
    public int RefreshSkinHero(int index, bool isAlone = true, bool isTry = false)
    {
        if (isAlone)
        {
            SkinHeroIndex = index;
        }
        // Try mode skips the random pick even when the saved choice is -1, so the given hero is
        // what is shown.
        if (SkinHeroIndex == -1 && !isTry)
        {
            index = RandomHeroIndex(_curSkinHeroIndex);
        }
        if (_curSkinHeroIndex != index)
        {
            var data = GetHeroData(index);
            if (data == null)
            {
                index = 0;
                data = GetHeroData(index);
            }
            _curSkinHeroIndex = index;
            Mono_Singleton<GL_Character>._instance.RefreshHero(data);
        }
        return _curSkinHeroIndex;
    }
    #endregion

    #region 随机
    /// <summary>
    /// Expects at least one unlocked ID in the save list. Random.Range with ints excludes the upper
    /// bound, so every listed ID can be picked.
    /// </summary>
    private int RandomTrailIndex(int index)
    {
        List<int> _index = new List<int>();
        _index.AddRange(GL_CoreData._instance._archivedData_Skin._unlockHeadList);
        if (index < 0)
        {
            return _index[Random.Range(0, _index.Count)];
        }
        else
        {
            // With a single unlocked ID, that ID is returned even if it is the current one.
            if (_index.Count == 1)
            {
                return _index[0];
            }
            else
            {
                // Removes the current ID so the pick differs from it; an ID missing from the list
                // leaves the list unchanged.
                _index.Remove(index);
                return _index[Random.Range(0, _index.Count)];
            }
        }
    }
    private int RandomDecorateIndex(int index)
    {
        List<int> _index = new List<int>();
        _index.AddRange(GL_CoreData._instance._archivedData_Skin._unlockCapList);
        if (index < 0)
        {
            return _index[Random.Range(0, _index.Count)];
        }
        else
        {
            if (_index.Count == 1)
            {
                return _index[0];
            }
            else
            {
                _index.Remove(index);
                return _index[Random.Range(0, _index.Count)];
            }
        }
    }
    private int RandomHeroIndex(int index)
    {
        List<int> _index = new List<int>();
        _index.AddRange(GL_CoreData._instance._archivedData_Skin._unlockHeroList);
        if (index < 0)
        {
            return _index[Random.Range(0, _index.Count)];
        }
        else
        {
            if (_index.Count == 1)
            {
                return _index[0];
            }
            else
            {
                _index.Remove(index);
                return _index[Random.Range(0, _index.Count)];
            }
        }
    }
    #endregion

    private void Debug_AllUnlock()
    {
    }
}
public class SSkinTrailData : SSkinData
{
    public string _effectPath;
    /// <summary>
    /// Copies the table row and loads the icon from Resources; Resources.Load returns null when
    /// nothing is found at IconPath.
    /// </summary>
    public SSkinTrailData(TableSkinTrailData data)
    {
        _id = data.ID;
        _name = data.Name;
        _price = data.Price;
        _sprite = Resources.Load<Sprite>(data.IconPath);
        _effectPath = data.TrailPath;
    }
}
public class SSkinDecorateData : SSkinData
{
    public SSkinDecorateData(TableSkinCapData data)
    {
        _id = data.ID;
        _name = data.Name;
        _price = data.Price;
        _sprite = Resources.Load<Sprite>(data.IconPath);
    }
}
public class SSkinHeroData : SSkinData
{
    public int _descriptionID;
    public int _nameID;
    public SSkinHeroData(TableHeroData data)
    {
        _id = data.ID;
        // Hero rows hold name and description as int IDs rather than text, so _name and _price are
        // not set.
        _nameID = data.Name;
        _sprite = Resources.Load<Sprite>(data.IconPath);
        _descriptionID = data.Description;
    }
}
public class SSkinData
{
    public int _id;
    public bool _isUnlock;
    public string _name;
    public int _price;
    public Sprite _sprite;
}
