/*
 * Caches assets loaded from Resources under the "cong/" folder in three lists, for prefabs,
 * sprites and sounds. Each entry is keyed by its full path and keeps a use count. The static load_
 * methods look the key up through the matching check_ method, which raises the count on a hit; on
 * a miss they load, or for prefabs instantiate, the asset and add it with add_. Sprites and sounds
 * can be dropped again through the unload_ methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class resources_controller_v1 : MonoBehaviour
{
    public static resources_controller_v1 Instance { get; private set; }

    [HeaderAttribute("Prefab")]
    public List<resource_item_prefab> list_prefabs;
    [HeaderAttribute("Sprites")]
    public List<resource_item_sprite> list_sprites;
    [HeaderAttribute("Sound")]
    public List<resource_item_sound> list_sound;

    [System.Serializable]
    public class resource_item_prefab
    {
        public string name;
        public GameObject go;

        public int count_use;

        /// <summary>
        /// Last path segment; for example, "cong/prefab/effect/goals_effect" gives "goals_effect".
        /// </summary>
        string name_short
        {
            get
            {
                if (name.Contains("/"))
                {
                    string[] f = name.Split('/');
                    return f[f.Length - 1];
                }
                return name;
            }
        }
        public override string ToString()
        {
            return string.Format("[{0}]{1}", count_use, name_short);
        }

        /// <summary>
        /// Renames the cached object to "[n]short_name", such as "[2]goals_effect". popup_core
        /// strips this prefix again for analytics.
        /// </summary>
        public void count()
        {
            count_use += 1;
            go.name = ToString();
        }
    }
    [System.Serializable]
    public class resource_item_sprite
    {
        public string name;
        public Sprite sprite;

        public int count_use;

        public void count()
        {
            count_use += 1;
        }
    }
    [System.Serializable]
    public class resource_item_sound
    {
        public string name;
        public AudioClip sound;

        public int count_use;

        public void count()
        {
            count_use += 1;
        }
    }

    private void Awake()
    {
        Instance = this;
        // Only the prefab list is cleared here, because its entries are scene instances; sprite
        // and sound lists keep any values set in the inspector.
        list_prefabs = new List<resource_item_prefab>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// With is_clone_new, a fresh instance is returned each time and never cached. Otherwise the
    /// same cached instance is reused and reactivated, and the parent only applies when it is first
    /// created.
    /// </summary>
    public static GameObject load_prefab_CLONE(string path, Transform parent, bool is_clone_new = false)
    {
        string key = "cong/prefab/" + path;
        if(is_clone_new)
        {
            GameObject go = Instantiate<GameObject>(Resources.Load<GameObject>("cong/prefab/" + path), parent);
            go.SetActive(true);
            return go;
        }

        GameObject prefab = Instance.check_prefab(key);
        if (prefab == null)
        {
            prefab = Instantiate<GameObject>(Resources.Load<GameObject>("cong/prefab/" + path), parent);
            Instance.add_prefab(key, prefab);
        }

        prefab.SetActive(true);
        return prefab;
    }
    /// <summary>
    /// Returns the prefab asset itself, not an instance, and does not cache it.
    /// </summary>
    public static GameObject load_prefab(string path)
    {
        return Resources.Load<GameObject>("cong/prefab/" + path);
    }

    public static Sprite load_sprite(string path)
    {
        string key = "cong/sprite/" + path;
        Sprite sp = Instance.check_sprite(key);
        if(sp == null)
        {
            sp = Resources.Load<Sprite>(key);
            // Only assets that were found are cached, so a missing path is looked up in Resources
            // again on every call.
            if(sp != null)
            {
                Instance.add_sprite(key, sp);
            }
        }
        return sp;
    }

    public static void unload_sprite(string path)
    {
        string key = "cong/sprite/" + path;
        Instance.remove_sprite(key);
    }

    public static AudioClip load_sound(string path)
    {
        string key = "cong/sound/" + path;
        AudioClip clip = Instance.check_sound(key);
        if (clip == null)
        {
            clip = Resources.Load<AudioClip>(key);
            if (clip != null)
            {
                Instance.add_sound(key, clip);
            }
        }
        return clip;
    }

    public static void unload_sound(string path)
    {
        string key = "cong/sound/" + path;
        Instance.remove_sound(key);
    }





    /// <summary>
    /// Creates the list if it is null, then does a linear search by exact key; the first match
    /// wins.
    /// </summary>
    public GameObject check_prefab(string path)
    {
        if (list_prefabs == null)
        {
            list_prefabs = new List<resource_item_prefab>();
        }

        foreach (resource_item_prefab _ri in list_prefabs)
        {
            if (_ri.name.Equals(path))
            {
                _ri.count();

                return _ri.go;
            }
        }
        return null;
    }
    public void add_prefab(string path, GameObject go)
    {
        resource_item_prefab _ri = new resource_item_prefab();
        _ri.name = path;
        _ri.go = go;

        // A new entry starts with a count of 1 and its object is renamed straight away.
        _ri.count();

        list_prefabs.Add(_ri);
    }

    public Sprite check_sprite(string path)
    {
        if (list_sprites == null)
        {
            list_sprites = new List<resource_item_sprite>();
        }

        foreach (resource_item_sprite _ri in list_sprites)
        {
            if (_ri.name.Equals(path))
            {
                _ri.count();

                return _ri.sprite;
            }
        }
        return null;
    }
    public void add_sprite(string path, Sprite sprite)
    {
        resource_item_sprite _ri = new resource_item_sprite();
        _ri.name = path;
        _ri.sprite = sprite;

        _ri.count();

        list_sprites.Add(_ri);
    }
    /// <summary>
    /// Returns false when the list is null or no entry matches, and removes only the first match.
    /// The sprite asset itself is not unloaded.
    /// </summary>
    public bool remove_sprite(string path)
    {
        if (list_sprites == null)
        {
            return false;
        }

        resource_item_sprite _ri = null;
        foreach (resource_item_sprite c_ri in list_sprites)
        {
            if (c_ri.name.Equals(path))
            {
                _ri = c_ri;
                break;
            }
        }
        if (_ri != null)
        {
            list_sprites.Remove(_ri);
            return true;
        }
        return false;
    }

    public AudioClip check_sound(string path)
    {
        if (list_sound == null)
        {
            list_sound = new List<resource_item_sound>();
        }

        foreach (resource_item_sound _ri in list_sound)
        {
            if (_ri.name.Equals(path))
            {
                _ri.count();

                return _ri.sound;
            }
        }
        return null;
    }
    public void add_sound(string path, AudioClip sound)
    {
        resource_item_sound _ri = new resource_item_sound();
        _ri.name = path;
        _ri.sound = sound;

        _ri.count();

        list_sound.Add(_ri);
    }
    /// <summary>
    /// Same removal rule as remove_sprite, applied to the sound list.
    /// </summary>
    public bool remove_sound(string path)
    {
        if (list_sound == null)
        {
            return false;
        }

        resource_item_sound _ri = null;
        foreach (resource_item_sound c_ri in list_sound)
        {
            if (c_ri.name.Equals(path))
            {
                _ri = c_ri;
                break;
            }
        }
        if (_ri != null)
        {
            list_sound.Remove(_ri);
            return true;
        }
        return false;
    }
}
