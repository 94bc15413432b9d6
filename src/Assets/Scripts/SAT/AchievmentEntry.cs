/*
 * Read-only progress record pairing a name with current and max values, stored as given without
 * range checks.
 */
using UnityEngine;

public class AchievmentEntry
{
    private string _name;
    private int _current;
    private int _max;

    public string name { get { return _name; } }
    public int current { get { return _current; } }
    public int max { get { return _max; } }

    public AchievmentEntry(string name_, int current_, int max_)
    {
        _name = name_;
        _current = current_;
        _max = max_;
    }
}
