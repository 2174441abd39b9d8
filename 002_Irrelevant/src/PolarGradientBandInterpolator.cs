/*
 * Computes one weight per calibration sample for a 2D or 3D query point, from how far the point
 * has moved from each sample toward every other sample in angle and length. Each pair of samples
 * is flattened onto an (angle, relative length) plane. A sample's weight is the smallest
 * projection remainder over all its partners, or zero if the point lies past any partner. The
 * weights can then be scaled to sum to one.
 */
using UnityEngine;

/**
 * 
 * Interpolator that takes the polar gradient of the bands formed from the sample points (not for regular LERP)
 * 
 * Input is the SAMPLE POINTS
 **/
public class PolarGradientBandInterpolator : Interpolator {

    /**
     * Constructor taking the sample points
     **/
    public PolarGradientBandInterpolator(float[][] samplePoints) :base(samplePoints) {
        // Interpolate reads each sample as a row of two or three coordinates, matching the length
        // of the query passed to it.
        this.samples = samplePoints;
    }
    
    public override float[] Interpolate(float[] output, bool normalize) {
        //deal with trivial cases
        float[] basic = BasicChecks(output);
        if(basic != null) {
            return basic;
        }
        //make a float array with same length as number of sample points
        float[] normalizedPoints = new float[samples.Length];
        //make Vector3's for manipulation
        Vector3 p;
        // 2D input is lifted to z = 0 so the same angle and cross-product math serves both cases;
        // a query of any other length returns null.
        Vector3[] P = new Vector3[samples.Length];
        //deal with 2D or 3D
        if (output.Length == 2) {
            p = new Vector3(output[0], output[1], 0);
            for (int j = 0; j < samples.Length; j++) {
                P[j] = new Vector3(samples[j][0], samples[j][1], 0);
            }
        }
        else if (output.Length == 3) {
            p = new Vector3(output[0], output[1], output[2]);
            for (int j = 0; j < samples.Length; j++) {
                P[j] = new Vector3(samples[j][0], samples[j][1], samples[j][2]);
            }
        }
        else {
            //this shouldn't happen...
            return null;
        }
        //loop to assign weight for each point p
        for (int i = 0; i < samples.Length; i++) {
            // norm1 starts at 1 and only shrinks through Min, so a sample with no partners keeps
            // weight 1; doneFirst marks that the point fell past some partner, which leaves this
            // sample's weight at its default 0.
            bool doneFirst = false;
            float norm1 = 1;
            for (int j = 0; j < samples.Length; j++) {
                if (i == j) {
                    continue;
                }
                else {
                    Vector3 Pi = P[i];
                    Vector3 Pj = P[j];
                    float pPjAngle;
                    float pTheta;
                    Vector3 pPrime;

                    // angleCoef doubles the angle axis against the length axis, except when one
                    // sample of the pair sits at the origin, where the angle is taken from the
                    // query point itself.
                    float angleCoef = 2;
                    if (Pi == Vector3.zero) {
                        pPjAngle = Vector3.Angle(p,Pj)*Mathf.Deg2Rad; //P is all the way at this sample point
                        pTheta = 0f;
                        pPrime = p;
                        angleCoef = 1;
                    }
                    else if (Pj == Vector3.zero) {
                        pPjAngle = Vector3.Angle(p,Pi)*Mathf.Deg2Rad; //P is all the way at this sample point;
                        pTheta = pPjAngle;
                        pPrime = p;
                        angleCoef = 1;
                    }
                    else {
                        pPjAngle = Vector3.Angle(Pi,Pj)*Mathf.Deg2Rad;
                        if (pPjAngle > 0) { //if P and S are in same direction or all points are 0 then don't need to do any of this
                            if (p == Vector3.zero) {
                                pTheta = pPjAngle;
                                pPrime = p;                        
                            }
                            else {
                                // Projecting p onto the plane of Pi and Pj gives its angle from Pi
                                // along the arc toward Pj; the angle is made negative when p lies
                                // on the far side of Pi, but not once Pi and Pj are 178.2 degrees
                                // or more apart.
                                Vector3 rotationAxis = Vector3.Cross(Pi, Pj);
                                pPrime = Util.ProjectOntoPlane(p, rotationAxis);
                                pTheta = Vector3.Angle(Pi,pPrime)*Mathf.Deg2Rad;
                                //convert to clockwise formula
                                if (pPjAngle < Mathf.Deg2Rad*178.2f && Vector3.Dot(Vector3.Cross(Pi, pPrime), rotationAxis) < 0) {
                                    pTheta*=-1;
                                }
                            }
                        }
                        else {
                            pPrime = p;
                            pTheta = 0;
                        }
                    }
                    float piMag = Pi.magnitude;
                    float pjMag = Pj.magnitude;
                    float ppMag = pPrime.magnitude;
                    // Lengths are divided by the pair's mean length, so the second axis measures
                    // length relative to the pair rather than in world units.
                    float avgMag = (piMag + pjMag)/2;
                    piMag /= avgMag;
                    pjMag /= avgMag;
                    ppMag /= avgMag;
                    // PF is the partner's place and Pp the query's place on the (angle, length)
                    // plane, both measured from Pi.
                    Vector3 PF = new Vector3(pPjAngle*angleCoef, pjMag - piMag, 0);
                    Vector3 Pp = new Vector3(pTheta*angleCoef, ppMag-piMag, 0);

                    //calculate weighting
                    //first orthogonal projection
                    float norm = 1-(Vector3.Dot(PF, Pp)/(PF.sqrMagnitude));

                    // norm is one minus the share of PF covered by Pp's projection onto it: with
                    // PF = (1, 0), Pp = (0.25, 0) gives 0.75, Pi itself gives 1, Pj gives 0, and a
                    // point past Pj such as (1.2, 0) gives -0.2, which zeroes this sample.
                    if (norm < 0) {
                        //if on the other side, set normalized point to 0 and break out of loop
                        doneFirst = true;
                        break;
                    }
                    norm1 = Mathf.Min(norm1, norm);
                }
            }
            //set normalized point after all projections
            if (!doneFirst) {
                normalizedPoints[i] = norm1; 
            }
        }
        // Weights are divided by their sum, so 0.6, 0.2 and 0 become 0.75, 0.25 and 0; an all-zero
        // set is returned unchanged rather than divided by zero.
        if (normalize) {
            float summation = 0;
            for (int i = 0; i < samples.Length; i++) {
                summation += normalizedPoints[i];
            }
            if (summation > 0) {
                for (int i = 0; i < samples.Length; i++) {
                    normalizedPoints[i] /= summation;
                }
            }
        }

        return normalizedPoints;
    }
}
