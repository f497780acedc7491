// Stand-in for the firing cube device: starts one or more stand-in cubes (see Cube.cs).
using System;
using System.Collections.Generic;
using System.Threading;

namespace CubeStandIn
{
    public static class Program
    {
        /// <summary>
        /// Arguments: cubes as "port:type:name" (type BravovoShow, BravovoPro or DMX). Without
        /// arguments: a firing cube on 47001 and a DMX cube on 47002, as ZalbeRel's default
        /// CubeAddresses setting expects.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                args = new string[] { "47001:BravovoShow:Bravovo Cube", "47002:DMX:DMX Cube" };
            }
            List<Cube> cubes = new List<Cube>();
            foreach (string arg in args)
            {
                string[] parts = arg.Split(new char[] { ':' }, 3);
                Cube cube = new Cube(Convert.ToInt32(parts[0]), parts.Length > 1 ? parts[1] : "BravovoShow", parts.Length > 2 ? parts[2] : "Cube " + parts[0], Console.Out);
                cube.Start();
                cubes.Add(cube);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
