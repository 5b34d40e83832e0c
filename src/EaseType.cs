/*
 * Easing curve names: in, out and in-out variants for each curve family, plus linear, spring,
 * bounce, back, elastic, punch and a final Non entry. The values are implicit, so inserting an
 * entry shifts every later number.
 */
using UnityEngine;

public enum EaseType
{
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,

    easeInCubic,
    easeOutCubic,
    easeInOutCubic,

    easeInQuart,
    easeOutQuart,
    easeInOutQuart,

    easeInQuint,
    easeOutQuint,
    easeInOutQuint,

    easeInSine,
    easeOutSine,
    easeInOutSine,

    easeInExpo,
    easeOutExpo,
    easeInOutExpo,

    easeInCirc,
    easeOutCirc,
    easeInOutCirc,

    linear,

    //Spring Type
    spring,

    //Bounce
    easeInBounce,
    easeOutBounce,
    easeInOutBounce,

    //Back
    easeInBack,
    easeOutBack,
    easeInOutBack,

    //Elastic
    easeInElastic,
    easeOutElastic,
    easeInOutElastic,

    //Punch
    punch,

    Non,
}
