/*
 * Recycles the shuimian zone's water sections and fills them with obstacles, scrolls, props, gold
 * and jump boards. Entering a section's trigger removes that trigger's spawns and moves the
 * section after the map's tail. It then spawns items by section slot and tag. Entering the last
 * pool section counts a lap. At exactly shuimianmax, section 4 carries the door. Past shuimianmax,
 * the map switches zone and the stats panel is shown. Each spawn is kept in a field so destroyobj
 * can remove it on the next entry.
 */
using UnityEngine;

public class shuimiantrigger : MonoBehaviour {
  private GameObject map;
  public Transform Parent;
  public map mapinstance;
  private Transform zhangai;
  public Transform juanzhou;
  public Transform jumpjuanzhou;
  public Transform prop;
  public Transform tiaoban;
  public Transform guodutiaoban;
  public Transform reddoor;
  private Transform guangquan;
  private Transform roofgold;

  void Start() {
    map = GameObject.FindWithTag("map");
    Parent = transform.parent;
    mapinstance = map.GetComponent<map>();
  }

  /// <summary>
  /// On entering water from the tunnel, the trigger's board is removed and obstacles are respawned.
  /// Section 0 gets the transition jump board, and the last section has the map clear isguodu.
  /// </summary>
  void LateUpdate() {
    if (mapinstance.isguodu && mapinstance.curmaptype == Maptype.shuimian) {
      destroyobj();
      // destroyobj leaves tiaoban alone, so the refresh removes it here.
      if (tiaoban != null) {
        Destroy(tiaoban.gameObject);
      }
      if (Parent != mapinstance.shuimianobj[0]) {
        showzhangai();
        showroofprop();
      }
      showguodutiaoban();
      if (Parent == mapinstance.shuimianobj[mapinstance.shuimianobj.Length - 1]) {
        mapinstance.StartCoroutine("endrefresh");
      }
    }
  }

  void OnTriggerEnter(Collider other) {
    if (other.tag == "Player") {
      if (mapinstance.curmaptype != Maptype.shuimian) {
        return;
      }
      destroyobj();
      UpdateMap();
      showtiaoban();
      showzhangai();
      showroofprop();
      // With shuimianmax 2, the entry that lifts mapcount to 3 calls guodu and shows the stats.
      if (Parent == mapinstance.shuimianobj[mapinstance.shuimianobj.Length - 1]) {
        mapinstance.mapcount++;
        if (mapinstance.mapcount > mapinstance.shuimianmax) {
          mapinstance.guodu();
          GamePanel._this.ShowJzStats();
        }
      }
    }
  }

  void ShowLapstatsPanel() {
    GamePanel._this.ShowJzStats();
  }

  void destroyobj() {
    if (zhangai != null) {
      Destroy(zhangai.gameObject);
    }
    if (juanzhou != null) {
      Destroy(juanzhou.gameObject);
    }
    if (prop != null) {
      Destroy(prop.gameObject);
    }
    if (guangquan != null) {
      Destroy(guangquan.gameObject);
    }
    if (jumpjuanzhou != null) {
      Destroy(jumpjuanzhou.gameObject);
    }
    if (roofgold != null) {
      Destroy(roofgold.gameObject);
    }
    if (guodutiaoban != null) {
      Destroy(guodutiaoban.gameObject);
    }
    if (reddoor != null) {
      Destroy(reddoor.gameObject);
    }
  }

  /// <summary>
  /// Below shuimianmax, this section's start meets the tail's end, and the section becomes the
  /// tail. The x offsets match map.showshuimian: sections 0 to 3 share one x line and section 4
  /// onward sit at x minus 75. Section 0 adds 75 back when it follows the last section.
  /// </summary>
  void UpdateMap() {
    if (mapinstance.mapcount < mapinstance.shuimianmax) {
      if (Parent == mapinstance.shuimianobj[0]) {
        Vector3 newP = mapinstance.maptofollow.FindChild("end").position +
            Parent.position - Parent.FindChild("start").position;
        Parent.position = new Vector3(newP.x + 75, newP.y, newP.z);
        mapinstance.maptofollow = Parent;
      }else if (Parent == mapinstance.shuimianobj[4]) {
        Vector3 newP = mapinstance.maptofollow.FindChild("end").position +
            Parent.position - Parent.FindChild("start").position;
        Parent.position = new Vector3(newP.x - 75, newP.y, newP.z);
        mapinstance.maptofollow = Parent;
      }else {
        Parent.position = mapinstance.maptofollow.FindChild("end").position +
            Parent.position - Parent.FindChild("start").position;
        mapinstance.maptofollow = Parent;
      }
      // First lap only: entering section 0 hides the hangdao pool left behind.
      if (mapinstance.mapcount == 1 && Parent == mapinstance.shuimianobj[0]) {
        for (int index = 0; index < mapinstance.hangdaoobj.Length; index++) {
          mapinstance.hangdaoobj[index].gameObject.SetActiveRecursively(false);
        }
      }
    }else if (mapinstance.mapcount == mapinstance.shuimianmax && Parent == mapinstance.shuimianobj[4]) {
      Parent.position = mapinstance.maptofollow.FindChild("end").position +
          Parent.position - Parent.FindChild("start").position;
      mapinstance.maptofollow = Parent;
      reddoor = Instantiate(mapinstance.door) as Transform;
      reddoor.parent = Parent;
      reddoor.localPosition = new Vector3(-10.42432f, -5.907776f, -1428);
    }
  }

  /// <summary>
  /// Nothing spawns once mapcount reaches shuimianmax. Roof sections get obstacle 0 and a 1-in-3
  /// scroll. Floor sections get obstacle 1 or 2 (Random.Range(1, 3) excludes 3), each with its own
  /// scroll and prop spots: a scroll at 1 in 3 and a prop at 1 in 6.
  /// </summary>
  void showzhangai() {
    if (mapinstance.mapcount < mapinstance.shuimianmax) {
      if (Parent.tag == "shuimian_roof") {
        zhangai = Instantiate(mapinstance.shuimianzhangaiarr[0]) as Transform;
        zhangai.parent = Parent;
        zhangai.localPosition = new Vector3(-34.29492f, -72.44896f, 796.1707f);
        if (Random.Range(0, 3) == 0) {
          Vector3 juanzhouPos0 = new Vector3(-29.98242f, -135.9339f, 993.4943f);
          Vector3 juanzhouPos1 = new Vector3(-59.39844f, -133.5142f, 992.7511f);
          showjuanzhou(juanzhouPos0, juanzhouPos1);
        }
      }else if (Parent.tag == "shuimian_floor") {
        int index = Random.Range(1, 3);
        zhangai = Instantiate(mapinstance.shuimianzhangaiarr[index]) as Transform;
        zhangai.parent = Parent;
        zhangai.localPosition = new Vector3(-18.62842f, 354.7953f, 0f);
        if (index == 1) {
          if (Random.Range(0, 3) == 0) {
            Vector3 juanzhouPos0 = new Vector3(-11.08301f, 296.0539f, -15.00574f);
            Vector3 juanzhouPos1 = new Vector3(-40.5f, 298.4736f, -15.7489f);
            showjuanzhou(juanzhouPos0, juanzhouPos1);
          }
          if (Random.Range(0, 6) == 0) {
            Vector3 propPos = new Vector3(12.7251f, 350.5684f, -409.5924f);
            showprop(propPos);
          }
        }
        if (index == 2) {
          if (Random.Range(0, 3) == 0) {
            Vector3 juanzhouPos0 = new Vector3(15.60449f, 296.0539f, 18.61902f);
            Vector3 juanzhouPos1 = new Vector3(-13.8125f, 298.4736f, 17.87585f);
            showjuanzhou(juanzhouPos0, juanzhouPos1);
          }
          if (Random.Range(0, 6) == 0) {
            Vector3 propPos = new Vector3(-39.34375f, 350.5684f, -416.2299f);
            showprop(propPos);
          }
        }
      }
    }
  }

  /// <summary>
  /// Picks scroll 0 or 1 and uses the matching position, so juanzhouarr needs two entries.
  /// </summary>
  void showjuanzhou(Vector3 juanzhouPos0, Vector3 juanzhouPos1) {
    int index = Random.Range(0, 2);
    juanzhou = Instantiate(mapinstance.juanzhouarr[index]) as Transform;
    juanzhou.parent = Parent;
    if (index == 0) {
      juanzhou.localPosition = juanzhouPos0;
    }else if (index == 1) {
      juanzhou.localPosition = juanzhouPos1;
    }
  }

  /// <summary>
  /// No chance roll here; the callers roll before calling.
  /// </summary>
  void showprop(Vector3 propPos) {
    prop = Instantiate(mapinstance.proparr[Random.Range(0, 3)]) as Transform;
    prop.parent = Parent;
    prop.localPosition = propPos;
  }

  /// <summary>
  /// Only section 0, on the lap at mapcount 1 right after the pool is laid. An existing board is
  /// kept, and the transition board is removed once the normal board is in place.
  /// </summary>
  void showtiaoban() {
    if (Parent == mapinstance.shuimianobj[0] && mapinstance.mapcount == 1) {
      if (tiaoban != null) {
        return;
      }
      tiaoban = Instantiate(mapinstance.tiaoban) as Transform;
      tiaoban.parent = Parent;
      tiaoban.localPosition = new Vector3(-121.3633f, -73.73674f, 301.4753f);
      destroyguodutiaoban();
    }
  }

  /// <summary>
  /// Only section 0, and only when this trigger holds no transition board.
  /// </summary>
  void showguodutiaoban() {
    if (Parent == mapinstance.shuimianobj[0] && guodutiaoban == null) {
      guodutiaoban = Instantiate(mapinstance.guodutiaoban) as Transform;
      guodutiaoban.parent = Parent;
      guodutiaoban.localPosition = new Vector3(-20.15234f, -82.77248f, 164);
    }
  }

  void destroyguodutiaoban() {
    if (guodutiaoban != null) {
      Destroy(guodutiaoban.gameObject);
    }
  }

  /// <summary>
  /// Below shuimianmax, sections 1 and 3 get a guangquan or a jump scroll at even odds. Sections 0
  /// and 2 get roof gold and a 1-in-6 prop.
  /// </summary>
  void showroofprop() {
    if (mapinstance.mapcount < mapinstance.shuimianmax) {
      if (Parent == mapinstance.shuimianobj[1] || Parent == mapinstance.shuimianobj[3]) {
        int index = Random.Range(0, 2);
        if (index == 0) {
          guangquan = Instantiate(mapinstance.guangquan) as Transform;
          guangquan.parent = Parent;
          guangquan.localPosition = new Vector3(-113.8027f, 61.66711f, 886.6566f);
        }else if (index == 1) {
          jumpjuanzhou = Instantiate(mapinstance.juanzhou) as Transform;
          jumpjuanzhou.parent = Parent;
          jumpjuanzhou.localPosition = new Vector3(-105.8418f, 7.027237f, 876.0839f);
        }
      }else if (Parent == mapinstance.shuimianobj[0] || Parent == mapinstance.shuimianobj[2]) {
        showroofgold();
        if (Random.Range(0, 6) == 0) {
          Vector3 propPos = new Vector3(-118.3926f, -41.68217f, 1101.491f);
          showprop(propPos);
        }
      }
    }
  }

  void showroofgold() {
    roofgold = Instantiate(mapinstance.roofgold) as Transform;
    roofgold.parent = Parent;
    roofgold.localPosition = new Vector3(-123.168f, -40.4964f, 839.6124f);
  }
}
