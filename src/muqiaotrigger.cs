/*
 * Recycles the muqiao zone's sections as the player enters them and spawns what sits on them. On
 * entry, a trigger removes its own earlier spawns and moves its section after the map's tail. It
 * then adds an obstacle, a muchui or a guangquan, depending on the lap and the section tag. Laps
 * are counted on muqiao_keng sections; once mapcount passes muqiaomax, section 0's trigger calls
 * guodu. The fields hold this trigger's live spawns so that destroyobj can remove them.
 */
using UnityEngine;

public class muqiaotrigger : MonoBehaviour {
  private GameObject map;
  public Transform Parent;
  public map mapinstance;
  public Transform muqiaozhangai;
  public Transform muchui;
  public Transform prop;
  public Transform guangquan;
  public Transform qiao_guodu;

  void Start() {
    map = GameObject.FindWithTag("map");
    Parent = transform.parent;
    mapinstance = map.GetComponent<map>();
  }

  /// <summary>
  /// While a transition into the bridge zone is pending, every bridge trigger clears its spawns and
  /// respawns once. The last section has the map clear the flag a frame later, so the refresh
  /// happens a single time.
  /// </summary>
  void LateUpdate() {
    if (mapinstance.isguodu && mapinstance.curmaptype == Maptype.muqiao) {
      destroyobj();
      if (Parent != mapinstance.muqiaoobj[0]) {
        showzhangai();
        showguangquan();
      }
      if (Parent == mapinstance.muqiaoobj[mapinstance.muqiaoobj.Length - 1]) {
        mapinstance.StartCoroutine("endrefresh");
      }
    }
  }

  void OnTriggerEnter(Collider other) {
    if (other.tag == "Player") {
      if (mapinstance.curmaptype != Maptype.muqiao) {
        return;
      }
      destroyobj();
      UpdateMap();
      showmuqiaozhangai();
      showguangquan();
      // mapcount is above muqiaomax only after the lap at exactly muqiaomax, when section 1 has
      // appended the transition bridge.
      if (mapinstance.mapcount > mapinstance.muqiaomax && Parent == mapinstance.muqiaoobj[0]) {
        mapinstance.guodu();
      }
      // Only sections tagged muqiao_keng add to mapcount.
      if (Parent.tag == "muqiao_keng") {
        mapinstance.mapcount++;
      }
    }
  }

  void destroyobj() {
    if (muqiaozhangai != null) {
      Destroy(muqiaozhangai.gameObject);
    }
    if (muchui != null) {
      Destroy(muchui.gameObject);
    }
    if (prop != null) {
      Destroy(prop.gameObject);
    }
    if (guangquan != null) {
      Destroy(guangquan.gameObject);
    }
    if (qiao_guodu != null) {
      Destroy(qiao_guodu.gameObject);
    }
  }
    
  /// <summary>
  /// Below muqiaomax, this section moves onto the tail and becomes the tail. Keng sections join
  /// leftstart to the tail's leftend. Direct sections join start to end after a direct tail, or
  /// leftstart to leftend after a keng tail. At exactly muqiaomax, only section 0 is placed, with
  /// an obstacle, and section 1 appends a guoduqiao clone as the tail instead.
  /// </summary>
  void UpdateMap() {
    if (mapinstance.mapcount < mapinstance.muqiaomax) {
      if (Parent.tag == "muqiao_keng") {
        Parent.position = mapinstance.maptofollow.FindChild("leftend").position + Parent.position - 
            Parent.FindChild("leftstart").position;
        mapinstance.maptofollow = Parent;
      }else if (Parent.tag == "muqiao_direct") {
        if (mapinstance.maptofollow.tag == "muqiao_direct") {
          Parent.position = mapinstance.maptofollow.FindChild("end").position + 
              Parent.position - Parent.FindChild("start").position;
        }else if (mapinstance.maptofollow.tag == "muqiao_keng") {
          Parent.position = mapinstance.maptofollow.FindChild("leftend").position + 
              Parent.position - Parent.FindChild("leftstart").position;
        }
        mapinstance.maptofollow = Parent;
      }
      // On the first lap, entering section 0 hides the zhulin pool the zone came from.
      if (mapinstance.mapcount == 1 && Parent == mapinstance.muqiaoobj[0]) {
        for (int index = 0; index < mapinstance.zhulinobj.Length; index++) {
          mapinstance.zhulinobj[index].gameObject.SetActiveRecursively(false);
        }
      }
    }else if (mapinstance.mapcount == mapinstance.muqiaomax) {
      if (Parent == mapinstance.muqiaoobj[0]) {
        Parent.position = mapinstance.maptofollow.FindChild("leftend").position +
            Parent.position - Parent.FindChild("leftstart").position;
        mapinstance.maptofollow = Parent;
        showzhangai();
      }else if (Parent == mapinstance.muqiaoobj[1]) {
        qiao_guodu = Instantiate(mapinstance.guoduqiao) as Transform;
        qiao_guodu.position = mapinstance.maptofollow.FindChild("end").position +
            qiao_guodu.position - qiao_guodu.FindChild("start").position;
        mapinstance.maptofollow = qiao_guodu;
      }
    }
  }

  void showmuqiaozhangai() {
    // Integer division applies: with muqiaomax 6, the muchui appears at mapcount 2 and 5, and an
    // ordinary obstacle on the other laps below 6.
    if (mapinstance.mapcount == mapinstance.muqiaomax / 2 - 1 || mapinstance.mapcount == mapinstance.muqiaomax - 1) {
      showmuchui();
    }else if (mapinstance.mapcount < mapinstance.muqiaomax) {
      showzhangai();
    }
  }

  /// <summary>
  /// Keng sections get no obstacle. The other sections get one of six (integer Random.Range
  /// excludes 6), so muqiaozhangaiarr needs six entries; obstacles 1 and 3 may also carry a prop.
  /// </summary>
  void showzhangai() {
    if (Parent.tag == "muqiao_keng") {
      return;
    }
    int index = Random.Range(0, 6);
    muqiaozhangai = Instantiate(mapinstance.muqiaozhangaiarr[index]) as Transform;
    muqiaozhangai.parent = Parent;
    muqiaozhangai.localPosition = new Vector3(10.62256f, 5.7f, -317.5754f);
    if (index == 1) {
      Vector3 propPos = new Vector3(0f, 10.40053f, 72.28955f);
      showprop(propPos);
    }else if (index == 3) {
      Vector3 propPos = new Vector3(35.76129f, 10.40053f, -261.3815f);
      showprop(propPos);
    }
  }

  void showmuchui() {
    if (Parent.tag == "muqiao_keng") {
      return;
    }
    muchui = Instantiate(mapinstance.muchui) as Transform;
    muchui.parent = Parent;
    muchui.localPosition = new Vector3(0f, 152.9382f, -330.0468f);
  }

  void showprop(Vector3 propPos) {
    // One chance in three, with the prop taken from the first three entries of proparr.
    if (Random.Range(0, 3) == 0) {
      prop = Instantiate(mapinstance.proparr[Random.Range(0, 3)]) as Transform;
      prop.parent = Parent;
      prop.localPosition = propPos;
    }
  }

  /// <summary>
  /// Only keng sections get a guangquan.
  /// </summary>
  void showguangquan() {
    if (Parent.tag == "muqiao_keng") {
      guangquan = Instantiate(mapinstance.guangquan) as Transform;
      guangquan.parent = Parent;
      guangquan.localPosition = new Vector3(0f, 112.6774f, -43.51367f);
    }
  }
}
