/*
 * Field attribute that carries a display name for the inspector, such as the labels on
 * Dz_Data_Props.
 */
using System;
using UnityEngine;

/// <summary>
/// 属性在面板上显示的名字
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class GL_NameAttribute : PropertyAttribute
{
    public string _name;

    public GL_NameAttribute(string name)
    {
        _name = name;
    }
}
