/*
 * Sketchup file versions by year; the numbers are not in year order, and Version_2021 is 0.
 */
namespace Cyvovo.Novapoint.ImportExport
{
    public enum Version
    {
        Version_2021 = 0,
        Version_2013 = 6,
        Version_2014 = 7,
        Version_2015 = 8,
        Version_2016 = 9,
        Version_2017 = 10,
        Version_2018 = 11,
        Version_2019 = 12,
        Version_2020 = 13,
    }
}
