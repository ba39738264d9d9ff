/*
 * Starts the pickaxe, axe and sword swings: each sets its flag and its Animator trigger, and
 * clears the flag when the swing ends.
 */
using System.Collections;
using UnityEngine;

public class PlayerAnims : MonoBehaviour
{
    public Animator _animator;
    public float _swingTime = 0.5f;
    [HideInInspector]
    public bool _block;
    [HideInInspector]
    public bool _tree;
    [HideInInspector]
    public bool _sword;

    public void PickAxeAnim()
    {
        _block = true;
        _animator.SetTrigger("PickAxeAnim");
        StartCoroutine(SwingEnd("PickAxeAnim"));
    }

    public void AxeAnim()
    {
        _tree = true;
        _animator.SetTrigger("AxeAnim");
        StartCoroutine(SwingEnd("AxeAnim"));
    }

    public void SwordAnim()
    {
        _sword = true;
        _animator.SetTrigger("SwordAnim");
        StartCoroutine(SwingEnd("SwordAnim"));
    }

    IEnumerator SwingEnd(string anim)
    {
        yield return new WaitForSeconds(_swingTime);

        _block = _block && anim != "PickAxeAnim";
        _tree = _tree && anim != "AxeAnim";
        _sword = _sword && anim != "SwordAnim";
    }
}
