// The fighter prefabs: one common layout holding every child the scripts reach by name or by parent
// level, its attacks, projectile and effects, and each fighter's special parts.
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Each name becomes a child of EffectComponent/CommonPosition and matches the
        /// EffectCharacter field that EffectParts fills with a prefab.
        /// </summary>
        public static readonly string[] EffectPoints = { "JumpEffect", "JumpEffectAir", "JumpStopEffect", "HitFloor1Effect", "HitFloor2Effect", "HitFloorHeavyEffect", "HitWallEffect" };
        /// <summary>
        /// One AI trigger is built for each of these 13 skills under AIComponent/Skills.
        /// </summary>
        public static readonly string[] AISkills = { "K1", "KJ1", "KJ2", "L1", "L2", "L3", "U1", "U2", "U3", "I1", "I2", "I3", "Dash" };
        public static readonly string[] SkillIcons = { "TK", "TU", "K1", "KJ1", "KJ2", "L1", "L2", "L3", "TL", "U1", "U2", "U3", "I1", "I2", "I3", "TI" };
        /// <summary>The slot of the common spawned attack in each fighter's Attacker list.</summary>
        public const int CommonAttack = 3;

        /// <summary>
        /// Builds one fighter. The root components and values come first, then the children the
        /// scripts use, then the shared attack, projectile, effects, sounds, AI and HUD. Only then
        /// are the object and its Control handed to special. Running special last lets it find
        /// children such as AIComponent and fill slots of the Attacker array already sized here.
        /// </summary>
        static GameObject Fighter(string name, Action<GameObject, Control> special)
        {
            GameObject f = Obj(name);
            f.AddComponent<Animator>().Play("idle");
            f.AddComponent<Rigidbody2D>();
            f.AddComponent<SpriteRenderer>();
            Control c = f.AddComponent<Control>();
            f.AddComponent<InputManagerCharacter>();
            CharacterStatistic stats = f.AddComponent<CharacterStatistic>();
            EffectCharacter effects = f.AddComponent<EffectCharacter>();

            c.startDirection = 1;
            c.runSpeed = 8; c.jumpSpeed = 20; c.jumpMoveSpeed = 8; c.jumpTimesSum = 2;
            c.DashNumSum = 2; c.DashCD = 1;
            c.TKNumSum = 1; c.TKCD = 2; c.TUNumSum = 1; c.TUCD = 2;
            c.K1NumSum = 3; c.K1CD = 1; c.KJ1NumSum = 2; c.KJ1CD = 2; c.KJ2NumSum = 2; c.KJ2CD = 2;
            c.L1NumSum = 2; c.L1CD = 2; c.L1Mp = 30; c.L2NumSum = 1; c.L2CD = 3; c.L2Mp = 40;
            c.L3NumSum = 1; c.L3CD = 4; c.L3Mp = 50; c.TLNumSum = 1; c.TLCD = 3; c.TLMp = 30;
            c.U1NumSum = 1; c.U1CD = 3; c.U2NumSum = 1; c.U2CD = 4; c.U3NumSum = 1; c.U3CD = 5;
            c.I1NumSum = 1; c.I1CD = 5; c.I1Mp = 50; c.I1FireMp = 100;
            c.I2NumSum = 1; c.I2CD = 6; c.I2Mp = 60; c.I2FireMp = 150;
            c.I3NumSum = 1; c.I3CD = 8; c.I3Mp = 80; c.I3FireMp = 200;
            c.TINumSum = 1; c.TICD = 6; c.TIMp = 50; c.TIFireMp = 100;
            stats.RebornTime = 3; stats.healthSum = 1000; stats.MpSum = 100; stats.StaminaSum = 100; stats.weight = 100;

            // Points and boxes are raised by 1.5, half the body height of 3, so a box 3 high spans
            // y 0 to 3 above the fighter's origin.
            GameObject position = Obj("Position", f, 0, 1.5f);
            Obj("HurtFly", Obj("bdPosition", position), 0, 0.5f);
            c.TempPos = Obj("TempPos", f).transform;

            GameObject body = Obj("BodyComponent", f);
            c.myBody = Box(Obj("Body", body, 0, 1.5f), 1, 3, false);
            c.myBodyThrough = Box(Obj("BodyThrough", body, 0, 1.5f), 1, 3, false);
            // The feet box is 0.8 wide and 0.2 high. It sits at the origin and is narrower than
            // the body box, which is 1 wide.
            c.myFeet = Box(Obj("Feet", body), 0.8f, 0.2f, false);
            Obj("RunFeet", body);
            // The fifth argument of Obj is the tag, so CharacterBody is tagged CharacterBody. Its
            // box is a trigger, unlike those of Body and BodyThrough.
            c.CharacterBody = Obj("CharacterBody", Obj("CharacterBodies", body), 0, 1.5f, "CharacterBody");
            Box(c.CharacterBody, 1, 3, true);
            c.CharacterBody.AddComponent<CharacterBody>();

            GameObject bd = Obj("bdComponent", f);
            // bdBody is tagged bdCharacter and its box is a trigger.
            c.bdBody = Box(Obj("bdBody", bd, 0, 1.5f, "bdCharacter"), 1, 3, true);
            GameObject bdEffect = Obj("bdEffect", bd, 0, 1.5f);
            foreach (string element in new[] { "Fire", "Ice", "Lightening" })
            {
                // The three element effects start inactive, each with its own Animator and
                // SpecialHitEffect.
                GameObject e = Obj(element, bdEffect, active: false);
                e.AddComponent<Animator>();
                e.AddComponent<SpecialHitEffect>();
            }

            // One blood prefab and one hit clip are shared by the melee hit, the common attack and
            // its chain. The projectile receives only the blood.
            GameObject blood = Blood();
            AudioClip hitSound = Host.MakeClip("Punch", 0.3f);
            GameObject attacks = Obj("AttackComponent", f);
            // The melee hitbox sits 1.5 ahead and 1.5 up and starts inactive.
            GameObject hit = Obj("Hit", attacks, 1.5f, 1.5f, active: false);
            Box(hit, 2, 2, true);
            AtmCharacter atm = hit.AddComponent<AtmCharacter>();
            atm.breakDefence = 20; atm.damage = 50; atm.hitType = 1; atm.hurtType = 1; atm.hurtTime = 0.5f;
            atm.hitX = 10; atm.breakX = 5; atm.HitEffect = blood; atm.HitSound = hitSound;
            hit.AddComponent<CinemachineImpulseSource>();
            Obj("Position", hit, 0.5f, 0);
            Obj("CatchPosition", hit, 1, 0);
            GameObject play = Obj("Play", attacks, 1.5f, 1.5f, active: false);
            play.AddComponent<PolygonCollider2D>().isTrigger = true;
            play.AddComponent<AtmSetAttackToPlay>().SetAttackToPlay = "K1Hit";
            GameObject touch = Obj("TouchFloor", attacks, active: false);
            touch.AddComponent<PolygonCollider2D>().isTrigger = true;
            touch.AddComponent<AtmSetTouchFloorCharacter>().SetTouchFloorToPlay = "JumpStop";

            GameObject spawns = Obj("Position", Obj("AttackerComponent", f));
            // Fourteen spawn points named "0" to "13", one for each slot of the 14-long Attacker
            // arrays; all start at (2, 1.5).
            for (int i = 0; i < 14; i++) Obj(i.ToString(), spawns, 2, 1.5f);
            // Find searches only direct children by name, so "5" must match the name the loop gave
            // through i.ToString().
            spawns.transform.Find("5").localPosition = new Vector3(0, 0, 0);    // the hop strike starts at the fighter itself
            // A single fire spawn point, matching the one-entry Fire array.
            Obj("0", Obj("Position", Obj("FireComponent", f)), 1.5f, 1.5f);
            // Slot 3 holds the common attack. The special builders fill other slots: 0 for fighter
            // 0; 0, 1, 2, 5 and 10 to 13 for fighter 1; and 4 for fighter 2. None of them writes
            // over slot 3.
            c.Attacker = new GameObject[14];
            c.Attacker1 = new GameObject[14];
            c.Attacker[CommonAttack] = Attack("Attack", blood, hitSound);
            c.Fire = new[] { Projectile("Fireball", blood) };
            // Fire1 gets the same length as Fire and is left empty here.
            c.Fire1 = new GameObject[1];

            EffectParts(f, effects);
            stats.walkEffectGround = new[] { EffectPrefab("WalkDust") };
            GameObject sounds = Obj("Sound", f);
            stats.HurtSound1 = Sound("Hurt1", sounds, 0.4f);
            stats.HurtSound2 = Sound("Hurt2", sounds, 0.6f);
            stats.DeathSound = Sound("Death", sounds, 1);

            GameObject ai = Obj("AIComponent", f);
            // The sight trigger is 24 wide and 8 high, centred at body height.
            Box(Obj("Sight", ai, 0, 1.5f), 24, 8, true).gameObject.AddComponent<AISightCharacter>();
            GameObject skills = Obj("Skills", ai);
            foreach (string skill in AISkills) AITrigger(skills, skill);

            // Hud and the special parts come after everything else, and the prefab is made from
            // the finished object.
            Hud(f, name);
            special(f, c);
            return Host.Prefab(f);
        }

        /// <summary>
        /// Adds a 4 by 3 trigger at (2, 1.5) under the parent, named after the skill and carrying
        /// that skill name. MarkParts also uses it for its extra L3 and U1 triggers.
        /// </summary>
        static void AITrigger(GameObject parent, string skill)
        {
            GameObject t = Obj(skill, parent, 2, 1.5f);
            Box(t, 4, 3, true);
            t.AddComponent<AtmAICharacter>().skill = skill;
        }

        /// <summary>The effect points and their prefabs, and the camera shake sources.</summary>
        static void EffectParts(GameObject f, EffectCharacter effects)
        {
            // Shared by fighters and the shadow clone, so both get the same effect points, effect
            // prefabs and Shake source.
            GameObject root = Obj("EffectComponent", f);
            GameObject points = Obj("CommonPosition", root);
            // All points share the local position (0, 0.2).
            foreach (string point in EffectPoints) Obj(point, points, 0, 0.2f);
            effects.JumpEffect = EffectPrefab("JumpDust");
            effects.JumpEffectAir = EffectPrefab("AirRing");
            effects.JumpStopEffect = EffectPrefab("LandDust");
            effects.HitFloor1Effect = EffectPrefab("FloorHit1");
            effects.HitFloor2Effect = EffectPrefab("FloorHit2");
            effects.HitFloorHeavyEffect = EffectPrefab("FloorHitHeavy");
            effects.HitWallEffect = EffectPrefab("WallHit");
            Obj("Shake", Obj("ImpulseComponent", root)).AddComponent<CinemachineImpulseSource>();
        }

        static GameObject EffectPrefab(string name)
        {
            // Each call builds a separate prefab with its own Shake source, so every EffectParts
            // call makes a fresh set of seven, apart from the walk dust.
            GameObject e = Obj(name);
            e.AddComponent<Animator>().Play("play");
            e.AddComponent<Effect>();
            Obj("Shake", Obj("ImpulseComponent", e)).AddComponent<CinemachineImpulseSource>();
            return Host.Prefab(e);
        }

        static GameObject Blood()
        {
            GameObject b = Obj("Blood");
            b.AddComponent<Animator>().Play("play");
            // The blood effect is given 0.5 as timeToDestroy.
            b.AddComponent<BloodEffect>().timeToDestroy = 0.5f;
            return Host.Prefab(b);
        }

        /// <summary>A head bar, fills, kills and deaths, skill icons and the team sign, shown by CharacterUIComponent.</summary>
        static void Hud(GameObject f, string name)
        {
            // The UI hangs under UIComponent. Its CharacterUIComponent points back at the fighter,
            // as do the Hp and Mp fill scripts and the team sign.
            GameObject root = Obj("UIComponent", f);
            root.AddComponent<CharacterUIComponent>().Character = f;
            GameObject ui = Obj("UI", root);
            GameObject portrait = Obj("HeadPortrait", ui);
            portrait.AddComponent<CharacterUIImages>();
            // The sprite name follows the fighter's name, so Fighter0 gets "Fighter0Portrait".
            Obj("Image", Obj("HeadPortrait", portrait)).AddComponent<Image>().sprite = Host.MakeSprite(name + "Portrait");
            // Hp at 3.5 and Mp at 3.3 sit above the top of the body box at 3.
            Obj("Hp", ui, 0, 3.5f).AddComponent<CharacterHp>();
            Obj("Mp", ui, 0, 3.3f).AddComponent<CharacterMp>();
            GameObject hp = Obj("HpFill", ui);
            hp.AddComponent<Image>();
            hp.AddComponent<CharacterHpUI>().Character = f;
            GameObject mp = Obj("MpFill", ui);
            mp.AddComponent<Image>();
            mp.AddComponent<CharacterMpUI>().Character = f;
            GameObject kd = Obj("KD", ui);
            kd.AddComponent<CharacterKDUI>();
            Obj("num", Obj("Kill", kd)).AddComponent<Text>();
            Obj("num", Obj("Death", kd)).AddComponent<Text>();
            GameObject icons = Obj("Skills", ui);
            foreach (string skill in SkillIcons)
            {
                GameObject icon = Obj(skill, icons);
                icon.AddComponent<CharacterSkillUI>().SkillName = skill;
                Obj("Text", Obj("num", icon)).AddComponent<Text>();
                Obj("Image", icon).AddComponent<Image>();
                // "TI" does not start with I, so it is named separately. Together with I1 to I3,
                // these are exactly the skills with a FireMp cost.
                if (skill.StartsWith("I") || skill == "TI") Obj("FireMp", icon).AddComponent<Image>();
            }
            GameObject sign = Obj("TeamSign", ui);
            CharacterTeamSign team = sign.AddComponent<CharacterTeamSign>();
            team.Character = f;
            team.Team1Sign = Obj("Team1", sign);
            team.Team2Sign = Obj("Team2", sign);
            team.Team3Sign = Obj("Team3", sign);
            team.Team4Sign = Obj("Team4", sign);
        }

        /// <summary>A spawned attack: Attacker at its root, its hitboxes two levels down and a point for a chained attack.</summary>
        static GameObject Attack(string name, GameObject blood, AudioClip hitSound, bool chained = true)
        {
            // With chained true, this also builds a second attack by calling itself with chained
            // false, and that call returns right after its hitbox. The recursion therefore stops
            // after one level: Attack("Attack") holds "AttackChain" in newAttacker[0], and the
            // chain has no chain of its own.
            GameObject a = AttackerRoot(name);
            GameObject parts = Obj("AttackComponent", a);
            GameObject hit = Obj("Hit", parts);
            Box(hit, 3, 3, true);
            AtmAttacker atm = hit.AddComponent<AtmAttacker>();
            atm.breakDefence = 20; atm.damage = 40; atm.hitType = 1; atm.hurtType = 1; atm.hurtTime = 0.5f;
            // These values differ from the melee hit only in damage, 40 against 50, and in the
            // added CatchingSpeed of 25.
            atm.hitX = 10; atm.breakX = 5; atm.HitEffect = blood; atm.HitSound = hitSound; atm.CatchingSpeed = 25;
            Obj("Position", hit, 0.5f, 0);
            Obj("CatchPosition", hit, 1, 0);
            // The unchained attack gets no Rigidbody2D, Play, Floor, spawn point, Shake source or
            // newAttacker.
            if (!chained) return Host.Prefab(a);
            a.AddComponent<Rigidbody2D>();
            GameObject play = Obj("Play", parts);
            play.AddComponent<PolygonCollider2D>().isTrigger = true;
            play.AddComponent<AtmSetAttackToPlayAttacker>().SetAttackToPlay = "hit";
            GameObject floor = Obj("Floor", parts, 0, -1);
            floor.AddComponent<PolygonCollider2D>().isTrigger = true;
            floor.AddComponent<AtmSetTouchFloorAttacker>().SetTouchFloorToPlay = "land";
            // Spawn point 0 at (2, 0) serves newAttacker[0].
            Obj("0", Obj("Position", Obj("AttackerComponent", a)), 2, 0);
            Obj("Shake", Obj("ImpulseComponent", Obj("EffectComponent", a))).AddComponent<CinemachineImpulseSource>();
            // AttackerRoot added the Attacker, so GetComponent finds it here.
            Attacker attacker = a.GetComponent<Attacker>();
            attacker.newAttacker = new[] { Attack(name + "Chain", blood, hitSound, false) };
            attacker.newAttacker1 = new GameObject[1];
            attacker.TempPos = Obj("TempPos", a, 3, 0).transform;
            return Host.Prefab(a);
        }

        static GameObject AttackerRoot(string name)
        {
            // The base of every spawned attack: an Animator playing attack and an Attacker of
            // weight 100, which callers may change afterwards.
            GameObject a = Obj(name);
            a.AddComponent<Animator>().Play("attack");
            a.AddComponent<Attacker>().weight = 100;
            return a;
        }

        /// <summary>A projectile: Fire at its root, its hitbox and its bdFire body two levels down.</summary>
        static GameObject Projectile(string name, GameObject blood)
        {
            GameObject p = Obj(name);
            p.AddComponent<Animator>().Play("fly");
            p.AddComponent<Rigidbody2D>();
            Fire fire = p.AddComponent<Fire>();
            // The Fire values are set here. The hitbox below is 1 by 1, with lower breakDefence,
            // damage, hurtTime, hitX and breakX than the melee hit, and no HitSound.
            fire.startX = 15; fire.FadeTime = 2; fire.healthSum = 30; fire.weight = 50;
            GameObject hit = Obj("Hit", Obj("FireComponent", p));
            Box(hit, 1, 1, true);
            AtmFire atm = hit.AddComponent<AtmFire>();
            atm.breakDefence = 10; atm.damage = 30; atm.hitType = 1; atm.hurtType = 1; atm.hurtTime = 0.3f;
            atm.hitX = 8; atm.breakX = 4; atm.HitEffect = blood;
            Obj("Position", hit, 0.5f, 0);
            // The bdFire body is tagged bdFire and is a 1 by 1 trigger.
            Box(Obj("bdFire", Obj("BodyComponent", p), tag: "bdFire"), 1, 1, true);
            return Host.Prefab(p);
        }
    }
}
