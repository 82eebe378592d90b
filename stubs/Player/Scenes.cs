// Stand-in for the engine's scene files, which are not written here: builds each scene of the game in
// code, setting the scripts' fields as a scene would, and makes the fighter and pad prefabs by one
// convention for every hero, by reflection over the script's public fields. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Layers: the ground, each side's fighters and each side's hits.</summary>
    public const int Ground = 8, PlaSide = 9, EneSide = 10, PlaHits = 11, EneHits = 12;

    /// <summary>The hero table: line k is hero k as the pick screens and spawners number it (prefab
    /// index k-1), with its player, ally, computer opponent, online host and online joiner scripts.</summary>
    public static readonly string[][] Heroes = @"Narutoo NarutoPl NarutoEn NaruAHo NaruAJo
Sasukke SasukkPl SasukkEn SasukeHo SasukeJo
SakuR SakurPLa SakurEn SakuraHo SakuraJo
Kakkashi KakkaShiPl KakkaShiEn KakasiHo KakasiJo
Madarra MadarPl MadarEn MadarHo MadarJo
ShiSu ShiSuPl ShiSuEn ShiSuHo ShiSuJo
Itachii ItachiPl ItachiEn ItachHo ItachJo
Kisamee KisamePl KisameEn KisamHo KisamJo
Hashira HashirPl HashiREn HashiRHo HashiRJo
Kakuzu KakuzuPl KakuzuEn KakuzHo KakuzJo
Painn PainnPla PainnEn PainHo PainJo
Konann KonannPla KonannEn KonanHo KonanJo
Nagatoo NagatooPla NagatooEn NagatoHo NagatoJo
Sasorii SasoriiPla SasoriiEn SasoriHo SasoriJo
Deida DeidaPla DeidaEn DedaraHo DedaraJo
Hidann HidannPla HidannEn HidanHo HidanJo
Kybe KybePla KybeEn KybeHo KybeJo
Jiraya JirayaPla JirayaEn JirayaHo JirayaJo
Tsunad TsunadPla TsunadEne TsunadHo TsunadJo
Orochim OrochimPla OrochimEne OrochimHo OrochimJo
Tobii TobiiPla TobiiEn TobiHo TobiJo
Tobiram TobiramPla TobiramEn TobiramHo TobiramJo
Hiruz HiruzPla HiruzEnn HiruzeHo HiruzeJo
Minatoo MinatooPla MinatooEn MinatoHo MinatoJo
Rakage RakagePla RakageEn RakageHo RakageJo
Gara GaraPla GaraEn GaraHo GaraJo
Onokii OnokPl OnokEn OnokiHo OnokiJo
Terumi TerumPl TerumEn TerumHo TerumJo
KilBe KilBePla KilBeEn KilBeHo KilBeJo
Gaii GaiiPla GaiiEn GaiiHo GaiiJo
Nejii NejiiPla NejiiEne NejiiHo NejiiJo
Borutoo BorutooP BorutooE BorutoHo BorutoJo
Momo MomoP MomoE MomoHo MomoJo
NarutoHo NarutoHoP NarutoHoE NarutohHo NarutohJo
SasukeSe SasukeSeP SasukeSeE SasukeSHo SasukeSJo
MadaraRiku MadaraRikuPla MadaraRikuEne MadaraRiHo MadaraRiJo
Kaguyya KaguyyaP KaguyyaE KaguyaHo KaguyaJo".Split('\n').Select(l => l.Trim().Split(' ')).ToArray();

    public const int Player = 0, Ally = 1, Opponent = 2, Host = 3, Joiner = 4;

    /// <summary>Pads of hero k: single player, online host, online joiner.</summary>
    public static string[] Pads(int k) => k == 18
        ? new[] { "Control18", "DALMELIO", "DALMELIO_18" }
        : new[] { $"Control{k}", $"DK{k}", $"DK{k}_{k}" };

    /// <summary>The floats (and ints) a scene would set, by field name.</summary>
    static readonly Dictionary<string, float> defaults = new Dictionary<string, float>
    {
        ["speed"] = 10, ["jumpHigh"] = 12, ["max1"] = 3, ["max2"] = 5, ["max3"] = 8, ["MaxAttTimer"] = 0.3f,
        ["hu1"] = 1, ["hu2"] = 1, ["hu"] = 1, ["MauMax"] = 100, ["maumax"] = 20,
        ["ScaleX"] = 3, ["ScaleY"] = 3, ["jumpH"] = 8, ["a"] = 3, ["b"] = 3, ["chet"] = 1, ["gol"] = 5,
    };

    public static Type Script(string name) => typeof(GameMana).Assembly.GetType(name);

    public static void Register()
    {
        Physics2D.IgnoreLayerCollision(PlaSide, PlaHits);
        Physics2D.IgnoreLayerCollision(EneSide, EneHits);
        Physics2D.IgnoreLayerCollision(PlaHits, EneHits);
        Physics2D.IgnoreLayerCollision(PlaHits, PlaHits);
        Physics2D.IgnoreLayerCollision(EneHits, EneHits);
        Engine.RegisterScene("Menu", () => Menu("ChonHero", "Team", "Online", "Stage"));
        Engine.RegisterScene("ChonHero", () =>
        {
            ChonHero1 c = Add<ChonHero1>("ChonHero1");
            (c.chose, c.anh1, c.anh2, c.anh3, c.ui, c.spi) = (new bool[46], Image("anh1"), Image("anh2"), Image("anh3"), new Sprite(), Sprites(46));
            ChonHero2 d = Add<ChonHero2>("ChonHero2");
            (d.chose, d.anh1, d.anh2, d.anh3, d.ui, d.spi) = (new bool[46], Image("anh4"), Image("anh5"), Image("anh6"), new Sprite(), Sprites(46));
            Menu("Fightingg", "Xem", "Wanted", "Menu");
        });
        Engine.RegisterScene("Team", () =>
        {
            TeamPirate t = Add<TeamPirate>("TeamPirate");
            (t.k, t.chose, t.anh1, t.anh2, t.anh3, t.ui, t.spi) = (new int[40], new bool[40], Image("anh1"), Image("anh2"), Image("anh3"), new Sprite(), Sprites(40));
            t.Pirat = Enumerable.Range(1, 40).Select(i => Image("Pirat" + i)).ToArray();
            Menu("Fightingg", "Xem", "Wanted", "Menu");
        });
        Engine.RegisterScene("Fightingg", () =>
        {
            SelectPla2v2 s = Add<SelectPla2v2>("SelectPla2v2");
            (s.pla, s.pla2, s.ene, s.contr) = (Fighters(Player, "pla"), Fighters(Ally, "pla"), Fighters(Opponent, "ene"), SinglePads());
            (s.plaa, s.enee) = (Point("plaa", -5), Point("enee", 5));
            Arena(false);
        });
        Engine.RegisterScene("Xem", () =>
        {
            SelectWatch s = Add<SelectWatch>("SelectWatch");
            (s.pla2, s.ene, s.plaa, s.enee) = (Fighters(Ally, "pla"), Fighters(Opponent, "ene"), Point("plaa", -5), Point("enee", 5));
            Arena(false);
        });
        Engine.RegisterScene("Wanted", () => { Wanted(); Arena(false); });
        Engine.RegisterScene("Impos", () => { Wanted(); Arena(true); });
        Engine.RegisterScene("Stage", () =>
        {
            TienLennn t = Add<TienLennn>("TienLennn");
            t.but = Enumerable.Range(1, 10).Select(i => Panel("man" + i)).ToArray();
            t.tenn = "Impos";
        });
        Engine.RegisterScene("Online", () =>
        {
            NetworkManager n = Add<NetworkManager>("NetworkManager");
            n.Can = new GameObject("Can");
            n.TenRoom = new GameObject("TenRoom");
            n.TenRoom.AddComponent<Text>();
            (n.pla, n.ene) = (Fighters(Host, "pla"), Fighters(Joiner, "ene"));
            n.contr = Enumerable.Range(1, 37).Select(k => Pad(Pads(k)[1], false)).ToArray();
            n.contr1 = Enumerable.Range(1, 37).Select(k => Pad(Pads(k)[2], false)).ToArray();
            (n.p, n.e) = (Point("p", -5), Point("e", 5));
            new GameObject("Mau") { tag = "Mau" };
            new GameObject("Mau1") { tag = "Mau1" };
            Walls();
        });
    }

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static void Menu(string c1, string c2, string local, string ve)
    {
        MenuMode m = Add<MenuMode>("MenuMode");
        (m.c1, m.c2, m.local, m.ve) = (c1, c2, local, ve);
    }

    static GameObject Image(string name)
    {
        var g = new GameObject(name);
        g.AddComponent<Image>();
        return g;
    }

    static Sprite[] Sprites(int n) => Enumerable.Range(1, n).Select(i => new Sprite { name = "hero" + i }).ToArray();

    static GameObject Panel(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static Transform Point(string name, float x)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, 0);
        return g.transform;
    }

    static void Box(string tag, int layer, float x, float y, float w, float h)
    {
        var g = new GameObject(tag) { tag = tag, layer = layer };
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
    }

    /// <summary>Ground (top at y = -3) and a wall at each side.</summary>
    static void Walls()
    {
        Box("ground", Ground, 0, -4, 40, 2);
        Box("wall", 0, -10.5f, 5, 1, 30);
        Box("wall", 0, 10.5f, 5, 1, 30);
    }

    /// <summary>What every fight scene has: ground, walls, both health bars, the result panels,
    /// the countdown, the pause menu and the camera.</summary>
    static void Arena(bool stage)
    {
        Walls();
        Add<HealthPla>("HealthPla").mauMax = 100;
        Add<HealthEne>("HealthEne").mauMax = 100;
        if (stage)
        {
            ResulImpos r = Add<ResulImpos>("ResulImpos");
            (r.win, r.lose, r.thoat) = (Panel("win"), Panel("lose"), Panel("thoat"));
        }
        else
        {
            ResultMenuFight r = Add<ResultMenuFight>("ResultMenuFight");
            (r.win, r.lose, r.thoat, r.lai, r.thu) = (Panel("win"), Panel("lose"), Panel("thoat"), Panel("lai"), Panel("thu"));
            r.ten = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }
        Add<GameMana>("GameMana").dem = Panel("dem");
        PauMulti p = Add<PauMulti>("PauMulti");
        (p.tenn, p.PauMeenu) = ("Menu", Panel("PauMeenu"));
        p.gameObject.AddComponent<NetworkView>();
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMove>();
        cameraScale s = cam.AddComponent<cameraScale>();
        (s.width, s.height) = (16, 9);
    }

    /// <summary>The first pick with its pad, the other picks as allies, and what the scene holds on the
    /// other side: the minions and one computer opponent (hero 8), who alone lowers HealthEne when hurt.</summary>
    static void Wanted()
    {
        FightWanted w = Add<FightWanted>("FightWanted");
        (w.play, w.playy, w.Contr, w.Sum) = (Fighters(Player, "pla"), Fighters(Ally, "pla"), SinglePads(), Point("Sum", -5));
        Fighter(typeof(Enemy), "ene", new Vector3(4, 0, 0));
        Fighter(typeof(Enemmy), "ene", new Vector3(7, 0, 0));
        Fighter(Script(Heroes[7][Opponent]), "ene", new Vector3(5, 0, 0));
    }

    static GameObject[] Fighters(int form, string side) =>
        Heroes.Select(h => Engine.Template(Fighter(Script(h[form]), side, new Vector3()))).ToArray();

    static GameObject[] SinglePads() => Enumerable.Range(1, 37).Select(k => Pad(Pads(k)[0], true)).ToArray();

    /// <summary>A fighter: body, box, animator, sound and network view; each Transform field a
    /// child with its own sound (ce at the feet), each GameObject field a hit effect of its side.</summary>
    public static GameObject Fighter(Type type, string side, Vector3 at)
    {
        int layer = side == "pla" ? PlaSide : EneSide, other = side == "pla" ? EneSide : PlaSide;
        var g = new GameObject(type.Name) { tag = side, layer = layer };
        g.transform.position = at;
        g.transform.localScale = new Vector3(3, 3, 1);
        g.AddComponent<Rigidbody2D>().gravityScale = 3;
        g.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.6f);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        g.AddComponent<NetworkView>();
        Component script = g.AddComponent(type);
        bool ownGroundMask = type.GetField("las") != null;
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(Transform))
            {
                var child = new GameObject(f.Name) { layer = layer };
                child.transform.parent = g.transform;
                child.AddComponent<AudioSource>();
                child.transform.localPosition = f.Name == "ce" ? new Vector3(0, -0.3f, 0) : f.Name == "attt" ? new Vector3(0.6f, 0, 0)
                    : f.Name == "stat" ? new Vector3() : new Vector3(0.3f, 0, 0);
                f.SetValue(script, child.transform);
            }
            else if (f.FieldType == typeof(GameObject)) f.SetValue(script, Effect(f.Name, side, type.Name));
            else if (f.FieldType == typeof(GameObject[])) f.SetValue(script, new GameObject[0]);
            else if (f.FieldType == typeof(LayerMask))
                f.SetValue(script, (LayerMask)(1 << (f.Name == "mas" && ownGroundMask ? other : Ground)));
        }
        Defaults(script);
        return g;
    }

    static void Defaults(Component script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (defaults.TryGetValue(f.Name, out float v) && (f.FieldType == typeof(float) || f.FieldType == typeof(int)))
                f.SetValue(script, f.FieldType == typeof(int) ? (object)(int)v : v);
    }

    /// <summary>A hit effect: a trigger box tagged danh on its side's hit layer that lasts two
    /// seconds, carrying kamuii (Kakashi's and Tobi's whirl), CongRoi or Phong where it fits one.</summary>
    static GameObject Effect(string name, string side, string hero)
    {
        var g = new GameObject(name) { tag = "danh", layer = side == "pla" ? PlaHits : EneHits };
        g.transform.position = new Vector3(0, -2, 0);
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        g.AddComponent<EffectLife>();
        if (name == "Xoay" && Heroes[3].Contains(hero) || name == "xoayy" && Heroes[20].Contains(hero))
            g.AddComponent<kamuii>().k = side == "pla" ? 0 : 1;
        if (name == "cong" || name == "ConGg")
        {
            g.transform.position = new Vector3(0, 2, 0);
            g.AddComponent<Rigidbody2D>();
            g.AddComponent<CongRoi>().ice = Effect("ice", side, hero);
        }
        if (name == "Phon")
        {
            g.AddComponent<Rigidbody2D>();
            Defaults(g.AddComponent<Phong>());
        }
        return Engine.Template(g);
    }

    /// <summary>A pad: each GameObject field a child; single-player pads go when a side is down.</summary>
    static GameObject Pad(string name, bool single)
    {
        var g = new GameObject(name);
        g.AddComponent<NetworkView>();
        Component pad = g.AddComponent(Script(name));
        if (single) g.AddComponent<HuyControl>();
        foreach (FieldInfo f in pad.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(GameObject)))
        {
            var child = new GameObject(f.Name);
            child.transform.parent = g.transform;
            f.SetValue(pad, child);
        }
        return Engine.Template(g);
    }
}

/// <summary>Stand-in for an effect's own animation, which ends it: gone two seconds after it spawns.</summary>
public class EffectLife : MonoBehaviour
{
    void Start() => Destroy(gameObject, 2);
}
