/*
 * Keeps pooled track sections for four zones and places them end to end. Start runs Instanobj,
 * which clones each zone's pool from its templates and hides the clones. Every Update, showscene
 * picks the show method for curmaptype. Each show method acts only while mapcount is 0: it
 * activates that pool, chains the sections from maptofollow or from the origin, makes the last
 * section the new maptofollow and raises mapcount, so a zone is laid once. The trigger scripts
 * then recycle sections against maptofollow and count laps in mapcount. They call guodu, which
 * moves to the next zone and puts mapcount back to 0 so the next Update lays that zone.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Zones in play order; nextmaptype steps through them and wraps from shuimian back to zhulin.
/// </summary>
public enum Maptype {
  zhulin = 0, muqiao, hangdao, shuimian,
}

public class map : MonoBehaviour {
  /// <summary>
  /// Assigned to this instance in Start, for static access.
  /// </summary>
  public static map _this;
  public Transform juanzhou;
  public Transform[] juanzhouarr;
  public Transform guangquan;
  public Transform tiaoban;
  public Transform guodutiaoban;
  public Transform roofgold;
  /// <summary>
  /// Parent object of the last maptrigger the player entered; maptrigger writes it.
  /// </summary>
  public static GameObject curmap;
  public Transform door;
  public Transform guoduqiao;
  /// <summary>
  /// When set while a zone is laid, that zone's first section goes to the world origin;
  /// showshuimian and showhangdao clear it afterwards.
  /// </summary>
  public bool isinit;
  /// <summary>
  /// Set by guodu. While it is set, the first section of a newly laid zone attaches to maptofollow,
  /// and the zone's trigger scripts refresh their spawns in LateUpdate.
  /// </summary>
  public bool isguodu;
  public Maptype curmaptype;
  /// <summary>
  /// 0 means the current zone's pool is not laid yet. Laying it makes this 1, and the trigger
  /// scripts add one per lap, switching zone once it passes the zone's max.
  /// </summary>
  public int mapcount;

  public Transform shuifang1;
  public Transform shuifang2;
  public Transform[] bambooarr;
  public Transform[] muqiaozhangaiarr;
  public Transform muchui;
  public Transform hangdaozhangai;
  public Transform[] gunshiarr;
  public Transform[] shuimianzhangaiarr;
  public Transform[] proparr;
  /// <summary>
  /// Tail of the track: the next section placed puts its start child on this transform's end child.
  /// </summary>
  public Transform maptofollow;
  public Transform zhulin01;
  public Transform zhulin02;
  public Transform qiao;
  public Transform kengqiao;
  public Transform hangdao;
  /// <summary>
  /// One pool per zone; the layout and trigger code index fixed slots, up to shuimianobj[4] and
  /// muqiaoobj[1], so the pools cannot shrink below those slots.
  /// </summary>
  public Transform[] zhulinobj = new Transform[4];
  public Transform[] zhujian = new Transform[2];
  public Transform[] muqiaoobj = new Transform[5];
  public Transform[] hangdaoobj = new Transform[2];
  public Transform[] shuimianobj = new Transform[7];
  public Transform[] zhujianarr = new Transform[4];
  /// <summary>
  /// muqiaomax and shuimianmax are the lap limits that muqiaotrigger and shuimiantrigger compare
  /// with mapcount.
  /// </summary>
  public int zhulinmax;
  public int muqiaomax;
  public int hangdaomax;
  public int shuimianmax;

  public Transform Player;
  void Start() {
    _this = this;
    isinit = false;
    isguodu = false;
    StartCoroutine("Instanobj");
  }

  /// <summary>
  /// Clones each pool and hides every clone, so the show methods only activate and place them. In
  /// zhulinobj and muqiaoobj only the last slot uses the second template. In shuimianobj, slots 0
  /// to 3 come from shuifang2 and the rest from shuifang1. All work happens before the first yield,
  /// so the pools are filled during Start itself.
  /// </summary>
  IEnumerator Instanobj() {
    for (int index = 0; index < zhulinobj.Length; index++) {
      if (index != zhulinobj.Length - 1) {
        zhulinobj[index] = Instantiate(zhulin01) as Transform;
      }
      else {
        zhulinobj[index] = Instantiate(zhulin02) as Transform;
      }
      zhulinobj[index].gameObject.SetActiveRecursively(false);
    }

    for (int index = 0; index < muqiaoobj.Length; index++) {
      if (index < muqiaoobj.Length - 1) {
        muqiaoobj[index] = Instantiate(qiao) as Transform;
      }
      else {
        muqiaoobj[index] = Instantiate(kengqiao) as Transform;
      }
      muqiaoobj[index].gameObject.SetActiveRecursively(false);
    }

    for (int index = 0; index < hangdaoobj.Length; index++) {
      hangdaoobj[index] =  Instantiate(hangdao) as Transform;
      hangdaoobj[index].gameObject.SetActiveRecursively(false);
    }

    for (int index = 0; index < shuimianobj.Length; index++) {
      if (index < 4) {
        shuimianobj[index] = Instantiate(shuifang2) as Transform;
      }
      else {
        shuimianobj[index] = Instantiate(shuifang1) as Transform;
      }
      shuimianobj[index].gameObject.SetActiveRecursively(false);
    }
    yield return 1;
  }

  void Update () {
    showscene();
  }

  /// <summary>
  /// Started by a zone's last trigger; clears the flags a frame later, once every section has
  /// refreshed in its LateUpdate, whatever order the sections run in.
  /// </summary>
  IEnumerator endrefresh() {
    yield return null;
    isinit = false;
    isguodu = false;
  }

  void showscene() {
    switch (curmaptype) {
      case Maptype.zhulin:
        showzhulin();
        break;
      case Maptype.muqiao:
        showmuqiao();
        break;
      case Maptype.hangdao:
        showhangdao();
        break;
      case Maptype.shuimian:
        showshuimian();
        break;
      default:
        break;
    }
  }

  public void nextmaptype() {
    if (curmaptype == Maptype.zhulin) {
      curmaptype = Maptype.muqiao;
    }else if (curmaptype == Maptype.muqiao) {
      curmaptype = Maptype.hangdao;
    }else if (curmaptype == Maptype.hangdao) {
      curmaptype = Maptype.shuimian;
    }else if (curmaptype == Maptype.shuimian) {
      curmaptype = Maptype.zhulin;
    }
  }

  /// <summary>
  /// Moves to the next zone and resets mapcount so the next Update lays that zone's pool. isguodu
  /// stays set until the zone's last trigger ends the refresh.
  /// </summary>
  public void guodu() {
    nextmaptype();
    mapcount = 0;
    isguodu = true;
  }

  /// <summary>
  /// Each section moves by the previous end minus its own start, so its start lands on that end.
  /// With the previous end at z 100, the section at z 0 and its start at z -50, it moves to z 150.
  /// Section 4, where the pieces switch from shuifang2 to shuifang1, is shifted 75 lower on x.
  /// </summary>
  void showshuimian() {
    if (mapcount == 0) {
      foreach (var obj in shuimianobj) {
        obj.gameObject.SetActiveRecursively(true);
      }
      for (int index = 0; index < shuimianobj.Length; index++) {
        if (index == 0) {
          if (isinit) {
            shuimianobj[index].position = Vector3.zero;
            isinit = false;
          }
          if (isguodu) {
            // Section 0 joins the previous zone's tail; its own start child sits under a child
            // named shui.
            shuimianobj[index].position = maptofollow.FindChild("end").position + shuimianobj[index].position -
                  shuimianobj[index].FindChild("shui").FindChild("start").position;
          }
        }
        else if (index != 4) {
          shuimianobj[index].position = shuimianobj[index - 1].FindChild("end").position +
              shuimianobj[index].position -
              shuimianobj[index].FindChild("start").position;
        }
        else if (index == 4) {
          Vector3 newP = shuimianobj[index - 1].FindChild("end").position +
              shuimianobj[index].position -
              shuimianobj[index].FindChild("start").position;
          shuimianobj[index].position = new Vector3(newP.x - 75, newP.y, newP.z);
        }
      }
      // This tail is what shuimiantrigger.UpdateMap extends.
      maptofollow = shuimianobj[shuimianobj.Length - 1];
      mapcount++;
    }
  }

  void showzhulin() {
    if (mapcount == 0) {
      foreach (var obj in zhulinobj) {
        obj.gameObject.SetActiveRecursively(true);
      }
      for (int index = 0; index < zhulinobj.Length; index++) {
        if (index == 0) {
          if (isinit) {
            zhulinobj[index].position = Vector3.zero;
          }
          if (isguodu) {
            // The zone before zhulin is shuimian, whose sections keep their end child under shui.
            zhulinobj[index].position = maptofollow.FindChild("shui").FindChild("end").position + zhulinobj[index].position - 
                zhulinobj[index].FindChild("start").position;
          }
        }
        else if (index != 0) {
          zhulinobj[index].position = zhulinobj[index - 1].FindChild("end").position + zhulinobj[index].position - 
              zhulinobj[index].FindChild("start").position;
        }
      }
      maptofollow = zhulinobj[zhulinobj.Length - 1];
      mapcount++;
    }
  }

  /// <summary>
  /// Every section except the last joins start to end. The last one, the kengqiao clone, joins its
  /// leftstart to the previous section's leftend.
  /// </summary>
  void showmuqiao() {
    if (mapcount == 0) {
      foreach (var obj in muqiaoobj) {
        obj.gameObject.SetActiveRecursively(true);
      }
      for (int index = 0; index < muqiaoobj.Length; index++) {
        if (index == 0) {
          if (isinit) {
            muqiaoobj[index].position = Vector3.zero;
          }
          if (isguodu) {
            muqiaoobj[index].position = maptofollow.FindChild("end").position + muqiaoobj[index].position -
                muqiaoobj[index].FindChild("start").position;
          }
        }
        else if (index < muqiaoobj.Length - 1) {
          muqiaoobj[index].position = muqiaoobj[index - 1].FindChild("end").position + muqiaoobj[index].position -
              muqiaoobj[index].FindChild("start").position;
        }
        else if (index == muqiaoobj.Length - 1) {
          muqiaoobj[index].position = muqiaoobj[index - 1].FindChild("leftend").position + muqiaoobj[index].position -
              muqiaoobj[index].FindChild("leftstart").position;
        }
      }
      maptofollow = muqiaoobj[muqiaoobj.Length - 1];
      mapcount++;
    }
  }

  void showhangdao() {
    if (mapcount == 0) {
      foreach (var obj in hangdaoobj) {
        obj.gameObject.SetActiveRecursively(true);
      }
      for (int index = 0; index < hangdaoobj.Length; index++) {
        if (index == 0) {
          if (isinit) {
            hangdaoobj[index].position = Vector3.zero;
            isinit = false;
          }
          if (isguodu) {
            hangdaoobj[index].position = maptofollow.FindChild("end").position + hangdaoobj[index].position - 
                hangdaoobj[index].FindChild("start").position;
          }
        }
        else {
          // Each hangdao section after the first attaches to the one before it.
          hangdaoobj[index].position = hangdaoobj[index - 1].FindChild("end").position +
              hangdaoobj[index].position -
              hangdaoobj[index].FindChild("start").position;
        }
      }
      maptofollow = hangdaoobj[hangdaoobj.Length - 1];
      mapcount++;
    }
  }
}
