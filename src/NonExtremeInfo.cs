/*
 * Holds the names of a displayed and a hidden obstacle object and formats both into one line of
 * text.
 */
using UnityEngine;
using System.Text;

public class NonExtremeInfo  
{
    /// <summary>
    /// 显示障碍的名字
    /// </summary>
    public string ViewName{get;set;}
    /// <summary>
    /// 隐藏障碍的名字
    /// </summary>
    public string ObstacleName{get;set;}

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("    ObstacleObjName:").Append(ViewName);
        // A null or empty ObstacleName is replaced by placeholder text instead of leaving the
        // value blank.
        if (ObstacleName == string.Empty || ObstacleName == null)
            sb.Append("    ViewObjName:").Append("为空！");
        else
            sb.Append("    ObstacleObjName:").Append(ObstacleName);
        return sb.ToString();
    }
}
