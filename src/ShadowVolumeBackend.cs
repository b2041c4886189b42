/*
 * Four shadow volume backends: stencil buffer or alpha channel, each with a variant.
 */
using UnityEngine;

public enum ShadowVolumeBackend
{
    StencilBuffer,

    StencilBufferNoTwoSided,

    AlphaChannel,

    AlphaChannelNoBlendOp
}
