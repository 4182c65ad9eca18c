using UnityEngine;
using System.IO.Compression;

public class ResourcesUtil{
    public static T Load<T>(string path)
        where T:Object
    {
        int index = path.LastIndexOf(".");
        if (index != -1)
        {
            path = path.Remove(index);
        }


        T obj = Resources.Load<T>(path);

        return obj;

    }

}
