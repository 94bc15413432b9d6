/*
 * Read-only achievement description: an ID, an icon name and a count, all set in the constructor.
 */
using UnityEngine;

public class AchievmentDesc
{
    private string  _id;
    private string  _iconName;
    private int     _count;

    public string id        { get { return _id; } }
    public string iconName  { get { return _iconName; } }
    public int count        { get { return _count; } }

    public AchievmentDesc(string id_, string iconName_, int count_)
    {
        _id = id_;
        _iconName = iconName_;
        _count = count_;
    }
}
