/*
 * Orders FacebookUserInfo objects by score from highest to lowest, for sorts that take a
 * non-generic IComparer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


internal class UserComparer : IComparer
{
    //由大到小 倒序
    public int Compare(object x, object y)
    {
        return ((FacebookUserInfo)y).score - ((FacebookUserInfo)x).score;
    }
}
