/*
 * Tooltip variants; DSD comes first and so is the default value.
 */
namespace Logic.Processors;

public enum B19Tooltip
{
    DSD,
    Q_IMDG,
    Q_H,
    VYHLASKA,
    WGK_Q
}
