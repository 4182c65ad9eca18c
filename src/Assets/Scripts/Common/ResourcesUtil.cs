using UnityEngine;

public class ResourcesUtil{
    public static T Load<T>(string path)
        where T:Object
    {
        int index = path.LastIndexOf(".");
        if (index != -1)
        {
            path = path.Remove(index);
        }


        return Resources.Load<T>(path);

    }

}
