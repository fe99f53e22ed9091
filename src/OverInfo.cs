/*
 * A serializable group of UI references for one side of a results screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class OverInfo
{
    public Image _winTag;
    public Image _winRect;
    public ParticleSystem _particle;
    public ParticleSystem _goldEffect;
    public Image _headImage;
    public Image _cupImage;
    public Text _nameText;
    public Text _feeText;
    public Text _scoreText;
}
