// The special parts of the three fighters: 0 the shadow clone, 1 the teleport marks, 2 fire to rain.
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Fighter 0: Attacker[0] is the smoke that spawns a computer-driven clone.</summary>
        static void ShadowCloneParts(GameObject f, Control c)
        {
            // Starting from the common attacker root gives the smoke an Animator and an Attacker
            // of weight 100 besides its own script.
            GameObject smoke = AttackerRoot("Smoke");
            YingFenShenSmogStart start = smoke.AddComponent<YingFenShenSmogStart>();
            start.isAddAttacker = 1;
            // YfsAttacker holds the clone prefab, and YfsAttacker1 gets the same length of one.
            start.YfsAttacker = new[] { ShadowClone() };
            start.YfsAttacker1 = new GameObject[1];
            // The spawn points stand 1.5 above the owner's origin, and -1.5 cancels that height.
            Obj("Position", smoke, 1, -1.5f);    // the clone stands on its owner's ground level, below spawn point 0
            // The smoke fills slot 0, which Fighter leaves free.
            c.Attacker[0] = Host.Prefab(smoke);
        }

        static GameObject ShadowClone()
        {
            GameObject clone = AttackerRoot("ShadowClone");
            // AttackerRoot started the attack animation; the clone switches to idle and halves its
            // weight to 50.
            clone.GetComponent<Animator>().Play("idle");
            clone.GetComponent<Attacker>().weight = 50;
            clone.AddComponent<Rigidbody2D>();
            // The clone uses ControlNarutoYFS in place of Control, with counts and cooldowns for
            // K1 and K2 only, its own health of 100 and a StayTime of 10.
            ControlNarutoYFS control = clone.AddComponent<ControlNarutoYFS>();
            control.StayTime = 10; control.healthSum = 100; control.startDirection = 1;
            control.runSpeed = 8; control.jumpSpeed = 20; control.jumpMoveSpeed = 8; control.downStairTime = 0.5f;
            control.jumpTimesSum = 2; control.K1NumSum = 2; control.K1CD = 2; control.K2NumSum = 1; control.K2CD = 4;
            clone.AddComponent<InputManagerNarutoYFS>();
            EffectCharacter effects = clone.AddComponent<EffectCharacter>();
            Obj("Position", clone, 0, 1.5f);
            GameObject body = Obj("BodyComponent", clone);
            foreach (string part in new[] { "Body", "BodyThrough" })
                Obj(part, body, 0, 1.5f).AddComponent<CapsuleCollider2D>().size = new Vector2(1, 3);
            Box(Obj("Feet", body), 0.8f, 0.2f, false);
            // EffectParts fills the EffectCharacter just added and gives the clone the same effect
            // points as a fighter.
            EffectParts(clone, effects);
            GameObject ai = Obj("AIComponent", clone);
            GameObject sight = Obj("Sight", ai, 0, 1.5f);
            Box(sight, 24, 8, true);
            sight.AddComponent<AISightNarutoYFS>();
            GameObject skills = Obj("Skills", ai);
            foreach (string skill in new[] { "K1", "K2" })
            {
                GameObject t = Obj(skill, skills, 1.5f, 1.5f);
                // K1 is 3 wide and K2 is 6 wide, both 3 high at (1.5, 1.5).
                Box(t, skill == "K1" ? 3 : 6, 3, true);
                t.AddComponent<AtmAINarutoYFS>().skill = skill;
            }
            // Unlike a fighter's bdBody, this one carries no tag.
            GameObject bdBody = Obj("bdBody", Obj("bdComponent", clone), 0, 1.5f);
            Box(bdBody, 1, 3, true);
            bdBody.AddComponent<BdBodyNarutoYFS>();
            return Host.Prefab(clone);
        }

        /// <summary>Fighter 1: the L3 mark, two U1 marks, the strike drawn along a hop and four U2 marks.</summary>
        static void MarkParts(GameObject f, Control c)
        {
            MinatoSpecial special = f.AddComponent<MinatoSpecial>();
            // AIComponent must already exist: Fighter builds it before calling the special
            // builder, and Find searches only direct children.
            GameObject ai = f.transform.Find("AIComponent").gameObject;
            // Both extra AI holders start inactive, each with a single trigger for its skill.
            special.L3SpecialAI = Obj("L3SpecialAI", ai, active: false);
            AITrigger(special.L3SpecialAI, "L3");
            special.U1SpecialAI = Obj("U1SpecialAI", ai, active: false);
            AITrigger(special.U1SpecialAI, "U1");

            GameObject l3 = AttackerRoot("L3KuWu");
            l3.AddComponent<MinatoL3KuWu>().YuPan = Obj("YuPan", l3);
            c.Attacker[0] = Host.Prefab(l3);
            // Slots 1 and 2 get U1KuWu1 and U1KuWu2, numbered 1 and 2.
            for (int i = 1; i <= 2; i++) c.Attacker[i] = Mark("U1KuWu" + i, i);
            // For i = 1 to 4, slots 10 to 13 get U2KuWu1 to U2KuWu4, numbered 1 to 4 again, all
            // within the 14 slots.
            for (int i = 1; i <= 4; i++) c.Attacker[9 + i] = Mark("U2KuWu" + i, i);

            GameObject strike = AttackerRoot("Shun");
            Obj("main", strike).AddComponent<SpriteRenderer>();
            GameObject hitbox = Obj("AttackComponent", strike);
            // A box 34 wide centred at 17 reaches from 0 to 34 ahead of its spawn point, which
            // Fighter moves to the fighter's own origin. Only damage is set, to 60.
            Box(Obj("Hit", hitbox, 17, 0), 34, 1, true).gameObject.AddComponent<AtmAttacker>().damage = 60;
            // Slot 5 is the one whose spawn point Fighter places at the origin.
            c.Attacker[5] = Host.Prefab(strike);
        }

        static GameObject Mark(string name, int number)
        {
            // The number counts within its own group, so U1 and U2 marks both start at 1.
            GameObject mark = AttackerRoot(name);
            MinatoU1KuWu kuwu = mark.AddComponent<MinatoU1KuWu>();
            kuwu.KuWuNum = number;
            kuwu.YuPan = Obj("YuPan", mark);
            return Host.Prefab(mark);
        }

        /// <summary>Fighter 2: its projectile feeds the rain gauge and summons the LeiMing attack.</summary>
        static void FireRainParts(GameObject f, Control c)
        {
            f.AddComponent<SasukeJfzSpecial>();
            // c.Fire[0] is the projectile Fighter built. Its LeiMingAttackerNum of 4 is the slot
            // this method fills with the LeiMing attack.
            c.Fire[0].AddComponent<SasukeJfzFxh>().LeiMingAttackerNum = 4;
            GameObject leiMing = AttackerRoot("LeiMing");
            leiMing.AddComponent<SasukeJfzLeiMing>();
            // The Position child sits at the root's origin.
            Obj("Position", leiMing);
            c.Attacker[4] = Host.Prefab(leiMing);
        }
    }
}
