/*
 * Holds a catalogue of vehicle layouts, each pairing a base image key with the rectangles where
 * orange plates and sign groups go and any overlay images stacked on it. Each VehicleDefinition
 * field is built once by object initializers. A renderer can flatten one with GetDrawables and ask
 * each item's CanBeDrawn about a given Zenrenex. Items that set a Condition use one of the two
 * private predicates at the bottom, and items without one are drawn for any matter. Every
 * rectangle comes from SKRect.Create(x, y, width, height) in pixels of the vehicle image.
 */
using Data.Models;
using Logic.Config;
using SkiaSharp;


namespace Logic.HelperModels.Drawing;

/// <summary>
/// Statický seznam definic možných typů vozidel
/// </summary>
public static class VehicleDefinitions
{
    /// <summary>
    /// static readonly protects only the field reference: the lists and items inside are mutable
    /// and shared by every caller, so changing them alters this layout everywhere. Both orange
    /// boxes here are marked IsEmpty, and the two sign groups appear only for matters passing
    /// IsClass1Or7.
    /// </summary>
    public static readonly VehicleDefinition CarKus = new("car_kus")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                 // SKRect.Create takes left, top, width and height, so this box spans x 90 to 140
                 // and y 160 to 190; 50 by 30 is the plate size used by most layouts below.
                 Placement = SKRect.Create(90, 160, 50, 30),
                 Condition = IsNotExceptedPackages,
                 IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(735, 160, 50, 30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // When IsClass1Or7 fails, CanBeDrawn returns false and neither group is drawn;
                // this first group is 75 wide by 141 tall, much taller than the 35-high strips
                // used elsewhere.
                Condition = IsClass1Or7,
                Placement = SKRect.Create(11,49, 75, 141)
            },
            new()
            {
                Condition = IsClass1Or7,
                Placement = SKRect.Create(183, 49, 300, 141)
            },
        },
    };

    /// <summary>
    /// One overlay image, two empty plates that are hidden for excepted packages, and three sign
    /// groups with no Condition, so all three are drawn for every matter.
    /// </summary>
    public static readonly VehicleDefinition CarKont = new("car_kont")
    {
        AdditinalImageLayers = new List<ImageLayer>
        {
            new()
            {
                // Order 2 sorts this overlay after the Order 1 sign group at x 657 and before
                // every item left at the default 1000; if items are drawn in ascending Order, as
                // DrawableItem describes, it lies above the former and below the latter.
                Order = 2,
                ImageName = "car_kont_overlay"
            }
        },
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                 // This front plate covers x 23 to 73 and y 195 to 225, lower than the y 160 used
                 // by most other car layouts.
                 Placement = SKRect.Create(23, 195, 50,30),
                 Condition = IsNotExceptedPackages,
                 IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(734, 160, 50, 30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // No Condition is set, so CanBeDrawn returns true for any matter.
                Placement = SKRect.Create(26, 73, 128, 98)
            },
            new()
            {
                Placement = SKRect.Create(196, 73, 137, 98)
            },
            new()
            {
                Order = 1,
                Placement = SKRect.Create(657,68,117,35)
            }
        },
    };

    /// <summary>
    /// CarCis1 and CarCis2 share the base image key car_cis; here both plates leave IsEmpty at its
    /// default false, whereas CarCis2 marks them empty and adds two more.
    /// </summary>
    public static readonly VehicleDefinition CarCis1 = new("car_cis")
    {
        
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                 // The plates still depend on IsNotExceptedPackages, so a matter whose Un is in
                 // the excepted list gets none.
                 Placement = SKRect.Create(88,160,50,30),
                 Condition = IsNotExceptedPackages
            },
            new()
            {
                Placement = SKRect.Create(724,170,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Sign strips here are 35 high: this one covers x 10 to 145 and y 115 to 150.
                Placement = SKRect.Create(10,115,135,35)
            },
            new()
            {
                Placement = SKRect.Create(185,135,275,35)
            }
        },
    };

    /// <summary>
    /// Four plates: the two outer ones are empty and the two inner ones are filled, each inner
    /// plate lying under one sign strip.
    /// </summary>
    public static readonly VehicleDefinition CarCis2 = new("car_cis")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // Same outer rectangles as CarCis1. The inner plates at x 185 and x 335 cover y
                // 140 to 170 and start at the same x as the second and third sign groups, which
                // span y 100 to 135, leaving a 5 pixel gap above each plate.
                Placement = SKRect.Create(88,160,50,30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(724,170,50,30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(185,140,50,30),
                Condition = IsNotExceptedPackages,
            },
            new()
            {
                Placement = SKRect.Create(335,140,50,30),
                Condition = IsNotExceptedPackages,
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // The first strip matches CarCis1; the other two are 135 and 130 wide instead of
                // one 275-wide strip.
                Placement = SKRect.Create(10,115,135,35)
            },
            new()
            {
                Placement = SKRect.Create(185,100,135,35)
            },
            new()
            {
                Placement = SKRect.Create(335, 100,130,35)
            }
        },
    };

    /// <summary>
    /// Uses 40 by 25 plates instead of 50 by 30, and shows signs only for matters passing
    /// IsClass1Or7.
    /// </summary>
    public static readonly VehicleDefinition CarOs = new("car_os")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                 // Covers x 110 to 150 and y 110 to 135; the rear plate at x 870 is the furthest
                 // right of any layout here.
                 Placement = SKRect.Create(110, 110, 40, 25 ),
                 Condition = IsNotExceptedPackages,
                 IsEmpty= true
            },
            new()
            {
                Placement = SKRect.Create(870, 120, 40, 25),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Both groups share IsClass1Or7, so for a given matter either both are drawn or
                // neither is.
                Condition = IsClass1Or7,
                Placement = SKRect.Create(49, 102, 55, 35)
            },
            new()
            {
                Condition = IsClass1Or7,
                Placement = SKRect.Create(200, 95, 135,35)
            },
        },
    };

    /// <summary>
    /// Has no orange boxes or overlays, so GetDrawables returns only these two sign groups, and
    /// neither depends on the matter.
    /// </summary>
    public static readonly VehicleDefinition CarCistPriv = new("car_cistpriv")
    {
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Two wide strips: x 35 to 295 and x 365 to 640, both at y 135 to 170.
                Placement = SKRect.Create(35, 135, 260, 35)
            },
            new()
            {
                Placement = SKRect.Create(365, 135, 275, 35)
            }
        }
    };

    /// <summary>
    /// Two filled plates and two unconditional sign groups, with no overlay.
    /// </summary>
    public static readonly VehicleDefinition CarCistPrza = new("car_cistprza")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // The plate spans x 95 to 145 and y 165 to 195.
                Placement = SKRect.Create(95, 165, 50, 30),
                Condition = IsNotExceptedPackages
            },
            new()
            {
                Placement = SKRect.Create(730,160,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Both strips share y 120 to 155, at x 10 to 140 and x 370 to 500.
                Placement = SKRect.Create(10,120,130,35)
            },
            new()
            {
                Placement = SKRect.Create(370, 120, 130, 35)
            }
        },
    };

    /// <summary>
    /// Three plates, of which only the middle one at x 192 is filled, plus one overlay at Order 2
    /// and one sign group at Order 1 that comes before it.
    /// </summary>
    public static readonly VehicleDefinition CarCisKont = new("car_cistkont")
    {
        AdditinalImageLayers = new List<ImageLayer>()
        {
            new()
            {
                // Order 2 puts the overlay after the Order 1 sign group at x 650 and before every
                // item left at 1000.
                ImageName = "car_cistkont_overlay",
                Order = 2
            }
        },
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // The outer plates are marked empty; the middle plate at x 192 to 242 and y 150 to
                // 180 is not.
                Placement = SKRect.Create(100, 185, 50, 30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(192, 150, 50, 30),
                Condition = IsNotExceptedPackages
            },
            new()
            {
                Placement = SKRect.Create(730, 160, 50, 30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Left strip x 30 to 147, right strip x 250 to 480, both at y 145 to 180.
                Placement = SKRect.Create(30, 145, 117, 35)
            },
            new()
            {
                Placement = SKRect.Create(250, 145, 230, 35)
            },
            new()
            {
                Order = 1,
                Placement = SKRect.Create(650, 70, 130, 35)
            }
        },
    };

    /// <summary>
    /// This is the only layout that sets Order on every plate and sign group, splitting them around
    /// the overlay: sign groups at 1 come before the overlay at 2, and the plates and the other two
    /// sign groups at 3 come after it.
    /// </summary>
    public static readonly VehicleDefinition CarCistSnim1 = new("car_cistsnim")
    {
        AdditinalImageLayers = new List<ImageLayer>()
        {
            new()
            {
                // No item in this layout keeps the default 1000, so its stacking rests entirely on
                // the values 1, 2 and 3.
                ImageName = "car_cistsnim_overlay",
                Order = 2
            }
        },
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // Order 3 ranks both plates with the Order 3 sign groups, after the overlay.
                Order = 3,
                Placement = SKRect.Create(95, 195, 50, 30),
                Condition = IsNotExceptedPackages
            },
            new()
            {
                Order = 3,
                Placement = SKRect.Create(730, 160, 50, 30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // This Order 1 strip covers y 125 to 160 and the Order 3 strip below it covers y
                // 146 to 181, so they overlap by 14 pixels, and the Order 3 one comes later.
                Order = 1,
                Placement = SKRect.Create(16, 125, 122, 35)
            },
            new()
            {
                Order = 1,
                Placement = SKRect.Create(230, 130, 230, 35)
            },
            new()
            {
                Order = 3,
                Placement=SKRect.Create(11, 146, 130, 35)
            },
            new()
            {
                Order = 3,
                Placement = SKRect.Create(215, 145, 260, 35)
            }
        },
    };

    /// <summary>
    /// Separate base image car_cistsnim2 with no overlay and no Order values, so all its items stay
    /// at 1000.
    /// </summary>
    public static readonly VehicleDefinition CarCistSnim2 = new("car_cistsnim2")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // Same plate rectangles as CarCistSnim1, but without Order 3.
                Placement = SKRect.Create(95, 195, 50, 30),
                Condition = IsNotExceptedPackages,
            },
            new()
            {
                Placement = SKRect.Create(730, 160, 50, 30),
                Condition = IsNotExceptedPackages,
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Strips at x 13 to 143 and x 230 to 460, both at y 105 to 140.
                Placement = SKRect.Create(13, 105, 130, 35)
            },
            new()
            {
                Placement = SKRect.Create(230, 105, 230, 35)
            }
        },
    };

    /// <summary>
    /// Two filled plates and two unconditional sign groups on the image car_syp.
    /// </summary>
    public static readonly VehicleDefinition CarSyp = new("car_syp")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // The front plate spans x 110 to 160 and y 165 to 195.
                Placement = SKRect.Create(110, 165, 50, 30),
                Condition = IsNotExceptedPackages
            },
            new()
            {
                Placement = SKRect.Create(730,160,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // The two strips sit at different heights, from y 123 and from y 140.
                Placement = SKRect.Create(25,123,130,35)
            },
            new()
            {
                Placement = SKRect.Create(235,140,240,35)
            }
        },
    };

    /// <summary>
    /// Uses the base image key car_kontsyp2 with the overlay car_kontsyp2_overlay2, while
    /// CarKontSyp2 uses car_kontsyp with two overlays; the image keys, not the field names, decide
    /// which images are referenced.
    /// </summary>
    public static readonly VehicleDefinition CarKontSyp = new("car_kontsyp2")
    {
        AdditinalImageLayers = new List<ImageLayer>()
        {
            new()
            {
                // Order 2 places this overlay after the Order 1 sign group at x 665 and before the
                // plates and strips at the default order.
                ImageName = "car_kontsyp2_overlay2",
                Order = 2,
            }
        },
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // The outer plates are empty; the third plate at x 208 to 258 and y 88 to 118 is
                // filled.
                Placement = SKRect.Create(110,170,50,30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(730,160,50,30),
                Condition = IsNotExceptedPackages,
                IsEmpty = true
            },
            new()
            {
                Placement = SKRect.Create(208,88,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Strip widths differ: 140 for the first and 95 for the second.
                Placement = SKRect.Create(20,120,140,35)
            },
            new()
            {
                Placement = SKRect.Create(280,125,95,35)
            },
            new()
            {
                Order = 1,
                Placement = SKRect.Create(665,70,120,35)
            }

        },
    };

    /// <summary>
    /// Both overlays carry Order 2, so Order alone does not decide which of them is drawn last; two
    /// of the five sign groups use Order 1 and come before both overlays.
    /// </summary>
    public static readonly VehicleDefinition CarKontSyp2 = new("car_kontsyp")
    {
        AdditinalImageLayers = new List<ImageLayer>()
        {
            new()
            {
                // The second overlay, car_kontsyp2_overlay2, is the same key that CarKontSyp uses.
                ImageName = "car_kontsyp2_overlay",
                Order = 2
            },
            new()
            {
                ImageName = "car_kontsyp2_overlay2",
                Order = 2,
            }
        },
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // Both plates are filled, unlike the empty outer plates CarKontSyp has at the same
                // rectangles.
                Placement = SKRect.Create(110,170,50,30),
                Condition = IsNotExceptedPackages
            },
            new()
            {
                Placement = SKRect.Create(730,160,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // Three groups keep the default Order and the last two use Order 1.
                Placement = SKRect.Create(20,120,140,35)
            },
            new()
            {
                Placement = SKRect.Create(20,170,85,35)
            },
            new()
            {
                Placement = SKRect.Create(250,162,180,35)
            },
            new()
            {
                Placement = SKRect.Create(240,105,170,35),
                Order = 1,
            },
            new()
            {
                Placement = SKRect.Create(665,70,120,35),
                Order = 1,
            },

        },
    };

    /// <summary>
    /// Two filled plates and two unconditional sign groups on the image car_bateriovy.
    /// </summary>
    public static readonly VehicleDefinition CarBateriovy = new("car_bateriovy")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // The front plate spans x 15 to 65 and y 195 to 225.
                Placement = SKRect.Create(15, 195, 50, 30),
                Condition = IsNotExceptedPackages
            },
            new()
            {
                Placement = SKRect.Create(750, 160, 50, 30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // This group is 35 wide and 100 tall, a vertical strip, unlike the horizontal
                // 35-high strips elsewhere.
                Placement = SKRect.Create(24,91,35,100)
            },
            new()
            {
                Placement = SKRect.Create(140, 150, 185, 35)
            }
        },
    };

    /// <summary>
    /// A single sign group and no plates, so nothing here depends on the matter.
    /// </summary>
    public static readonly VehicleDefinition VagKusovka = new("vag_kusovka")
    {
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                // The strip spans x 65 to 200 and y 175 to 210.
                Placement = SKRect.Create(65,175,135,35)
            }
        }
    };

    /// <summary>
    /// Two sign groups only, starting at x 30 and x 222, both at y 123 to 158.
    /// </summary>
    public static readonly VehicleDefinition VagKuskont = new("vag_kuskont")
    {
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(30,123,135,35)
            },
            new()
            {
                Placement = SKRect.Create(222,123,135,35)
            }
        },
    };

    /// <summary>
    /// One filled plate with a sign strip placed just right of it.
    /// </summary>
    public static readonly VehicleDefinition VagVolne = new("vag_volne")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                // The plate spans x 62 to 112 and the strip starts at 117, a 5 pixel gap;
                // VagVolnekont, VagCis and VagBat keep the same 5 pixel spacing.
                Placement = SKRect.Create(62,185,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(117,185,135,35)
            }
        },
    };

    /// <summary>
    /// The plate spans x 118 to 168 and y 97 to 127; the strip starts at x 173.
    /// </summary>
    public static readonly VehicleDefinition VagVolnekont = new("vag_volnekont")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                Placement = SKRect.Create(118,97,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(173,94,135,35)
            }
        }
    };

    /// <summary>
    /// The plate spans x 165 to 215 from y 185; the strip starts at x 220 and y 181, 4 pixels above
    /// the plate's top.
    /// </summary>
    public static readonly VehicleDefinition VagCis = new("vag_cis")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                Placement = SKRect.Create(165,185,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(220,181,135,35)
            }
        }
    };

    /// <summary>
    /// The plate at x 280 to 330 sits between strips at x 30 to 165 and x 400 to 535.
    /// </summary>
    public static readonly VehicleDefinition VagCistkont = new("vag_cistkont")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                Placement = SKRect.Create(280,140,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(30,145,135,35)
            },
            new()
            {
                Placement = SKRect.Create(400,145,135,35)
            }
        }
    };

    /// <summary>
    /// One plate and three strips: the third strip starts at x 302, 5 pixels right of the plate's
    /// edge at 297, and the other two sit above at y 105.
    /// </summary>
    public static readonly VehicleDefinition VagCistprem = new("vag_cistprem")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                Placement = SKRect.Create(247,195,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(45,105,135,35)
            },
            new()
            {
                Placement = SKRect.Create(240,105,135,35)
            },
            new()
            {
                Placement = SKRect.Create(302,192,135,35)
            }
        }
    };

    /// <summary>
    /// The plate spans x 90 to 140 and the strip starts at x 145.
    /// </summary>
    public static readonly VehicleDefinition VagBat = new("vag_bat")
    {
        OrangeBoxes = new List<OrangeBox>()
        {
            new()
            {
                Placement = SKRect.Create(90,196,50,30),
                Condition = IsNotExceptedPackages
            }
        },
        SignCollections = new List<SignCollection>()
        {
            new()
            {
                Placement = SKRect.Create(145,193,135,35)
            }
        }
    };

    #region privati

    /// <summary>
    /// Used as the Condition of the sign groups in CarKus and CarOs.
    /// </summary>
    private static bool IsClass1Or7(Zenrenex matter)
    {
        // Ordinal string equality: only exactly "1" or "7" pass, so " 1" or "01" fail, and a null
        // P3a just returns false.
        return matter.P3a == "1" || matter.P3a == "7";
    }

    /// <summary>
    /// This is the Condition of every orange box in this class, so plates are hidden whenever the
    /// matter's Un is listed in Constants.ExceptedPackagesMatters.
    /// </summary>
    private static bool IsNotExceptedPackages(Zenrenex matter)
    {
        // The check runs again on each CanBeDrawn call, using the collection's own Contains on the
        // Un string.
        return !Constants.ExceptedPackagesMatters.Contains(matter.Un);
    }

    #endregion
}
