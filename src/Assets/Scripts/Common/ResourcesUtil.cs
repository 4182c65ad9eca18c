/*
 * Loads a Resources asset after dropping any file extension from the path.
 */
using UnityEngine;

public class ResourcesUtil{
    public static T Load<T>(string path)
        where T:Object
    {
        int index = path.LastIndexOf(".");
        // A dot counts only after the last slash: "ui/icon.png" becomes "ui/icon", but "v1.0/icon"
        // stays.
        if (index > path.LastIndexOf("/"))
        {
            path = path.Remove(index);
        }


        return Resources.Load<T>(path);

    }

}
