// Background effect for ScreenManager.RenderScreenQuad: a textured quad tinted by g_Color,
// plain (technique 0) or softened by a four-tap blur one texel wide (technique 1).
float4x4 g_WorldViewProj;
texture g_ColorMap;
float4 g_Color;
float2 g_PixelSize;

sampler ColorSampler = sampler_state
{
    Texture = <g_ColorMap>;
    MinFilter = Linear;
    MagFilter = Linear;
    AddressU = Clamp;
    AddressV = Clamp;
};

struct VertexOutput
{
    float4 Position : POSITION;
    float2 TexCoord : TEXCOORD0;
};

VertexOutput QuadVS(float4 position : POSITION, float2 texCoord : TEXCOORD0)
{
    VertexOutput output;
    output.Position = mul(position, g_WorldViewProj);
    output.TexCoord = texCoord;
    return output;
}

float4 ColorPS(float2 texCoord : TEXCOORD0) : COLOR
{
    return tex2D(ColorSampler, texCoord) * g_Color;
}

float4 BlurPS(float2 texCoord : TEXCOORD0) : COLOR
{
    float4 sum = tex2D(ColorSampler, texCoord + float2(-g_PixelSize.x, 0))
               + tex2D(ColorSampler, texCoord + float2(g_PixelSize.x, 0))
               + tex2D(ColorSampler, texCoord + float2(0, -g_PixelSize.y))
               + tex2D(ColorSampler, texCoord + float2(0, g_PixelSize.y));
    return sum * 0.25 * g_Color;
}

technique Color
{
    pass P0
    {
        VertexShader = compile vs_2_0 QuadVS();
        PixelShader = compile ps_2_0 ColorPS();
    }
}

technique ColorTexture
{
    pass P0
    {
        VertexShader = compile vs_2_0 QuadVS();
        PixelShader = compile ps_2_0 BlurPS();
    }
}
