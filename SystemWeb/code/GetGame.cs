/*
 * Maps a numeric ShowName to a display name from a fixed four-entry list. Any index outside 0 to 3
 * returns the first entry.
 */
using System;

/// <summary>
/// 游戏相关
/// </summary>
public class GetGame
{
    private static readonly string[] fjNames = { "金刚石", "灵符", "声望", "荣誉" };

    /// <summary>
    /// 附加币名称（模板ShowName，即添加页的fujianame选项值）
    /// </summary>
    public string getFjName(int showName)
    {
        if (showName < 0 || showName >= fjNames.Length)
        {
            showName = 0;
        }
        return fjNames[showName];
    }
}
